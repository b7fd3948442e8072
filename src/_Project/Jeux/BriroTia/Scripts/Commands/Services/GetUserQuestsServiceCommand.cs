/*
 * Declares the signal and handler for the GetUserQuests service. Execute only defers to the base
 * handler and a successful reply is discarded, so nothing local changes.
 */
using Zenject;

namespace BriroTia
{
	public class GetUserQuestsServiceCommand : BaseServiceSignal<GetUserQuestsServiceCommand,GetUserQuestsRequestVO>
	{
	}
	
	public class GetUserQuestsServiceCommandHandler : BaseServiceCommandHandler<GetUserQuestsRequestVOSerializer, GetUserQuestsRequestVO, GetUserQuestsResponseVOSerializer, GetUserQuestsResponseVO>
	{
		public GetUserQuestsServiceCommandHandler ()
		{
			serviceId = "GetUserQuests";
		}

		override public void Execute(GetUserQuestsRequestVO data)
		{
			base.Execute(data);
		}
		
		override protected void DoSuccess(GetUserQuestsResponseVO data)
		{
		}
	}
}
