/*
 * Removes a building. Execute sends the request and hides the panel popup at once. On success the
 * slot returned by the server is written into mapModel through CreateOrUpdateSlot, so the removal
 * is applied as an update to that slot.
 */
using Zenject;

namespace BriroTia
{
	public class RemoveBuildingCommand : BaseServiceSignal<RemoveBuildingCommand,RemoveBuildingRequestVO>
	{
	}
	
	public class RemoveBuildingCommandHandler : BaseServiceCommandHandler<RemoveBuildingRequestVOSerializer, RemoveBuildingRequestVO, RemoveBuildingResponseVOSerializer, RemoveBuildingResponseVO>
	{
		[Inject]
		private MapModel mapModel;

		[Inject]
		private PlayerModel playerModel;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		public RemoveBuildingCommandHandler ()
		{
			serviceId = "RemoveBuilding";
		}

		override public void Execute(RemoveBuildingRequestVO data)
		{
			base.Execute(data);
			hidePopupSignal.Fire(Popup.Panel);
		}

		override protected void DoSuccess(RemoveBuildingResponseVO data)
		{
			mapModel.CreateOrUpdateSlot(data.Slot);
		}
	}
}
