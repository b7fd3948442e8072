/*
 * Fetches server data. When the reply is not null, it passes the server, season end time, season
 * id and debug flag to serverModel.Init. A null reply changes nothing, and a failure only goes
 * through the base handling.
 */
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
	public class GetServerDataCommandHandler : BaseServiceCommandHandler<GetServerDataRequestVOSerializer, GetServerDataRequestVO, GetServerDataResponseVOSerializer, GetServerDataResponseVO>
	{
		[Inject]
		private ServerModel serverModel;

		public GetServerDataCommandHandler ()
		{
			serviceId = "GetServerData";
		}

		override protected void DoSuccess (GetServerDataResponseVO data)
		{
			if(data != null) serverModel.Init(data.Server,data.SeasonEndTime,data.SeasonId,data.IsDebug);
		}

		override protected void DoFail(IDictionary<string,string> errors)
		{
			base.DoFail(errors);
		}
	}
}
