/*
 * Sends a building move. On success the slot returned by the server is written into mapModel
 * through CreateOrUpdateSlot, so the map holds the slot exactly as the reply gives it. A failure
 * only goes through the base handling.
 */
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
	public class MoveBuildingCommand : BaseServiceSignal<MoveBuildingCommand,MoveBuildingRequestVO>
	{
	}
	
	public class MoveBuildingCommandHandler : BaseServiceCommandHandler<MoveBuildingRequestVOSerializer, MoveBuildingRequestVO, MoveBuildingResponseVOSerializer, MoveBuildingResponseVO>
	{
		[Inject]
		private MapModel mapModel;

		public MoveBuildingCommandHandler ()
		{
			serviceId = "MoveBuilding";
		}

        protected override void DoSuccess(MoveBuildingResponseVO data)
        {
			mapModel.CreateOrUpdateSlot(data.Slot);
		}

        override protected void DoFail(IDictionary<string,string> errors)
		{
			base.DoFail(errors);
		}
	}
}
