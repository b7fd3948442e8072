/*
 * Sends an "AddBuilding" request and fires the block-screen signal with true after sending. On
 * success the returned slot goes into the map model, the hide-popup signal fires with Popup.None,
 * and the screen is unblocked. On failure the base handler shows the errors and then the screen is
 * unblocked, so both paths fire the block-screen signal with false.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class AddBuildingCommand : BaseServiceSignal<AddBuildingCommand, AddBuildingRequestVO>
    {
    }


    public class AddBuildingCommandHandler : BaseServiceCommandHandler<AddBuildingRequestVOSerializer, AddBuildingRequestVO, AddBuildingResponseVOSerializer, AddBuildingResponseVO>
    {
        [Inject]
        MapModel mapModel;

        [Inject]
        private UISignal.HidePopupSignal hidePopupSignal;

        [Inject]
        private UISignal.BlockScreenSignal blockScreenSignalTrigger;

        public AddBuildingCommandHandler()
        {
            this.serviceId = "AddBuilding";
        }

        public override void Execute(AddBuildingRequestVO data)
        {
            base.Execute(data);
            blockScreenSignalTrigger.Fire(true);

        }

        protected override void DoSuccess(AddBuildingResponseVO data)
        {
            mapModel.CreateOrUpdateSlot(data.Slot);
            hidePopupSignal.Fire(Popup.None);

            blockScreenSignalTrigger.Fire(false);

        }

        protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
        {
            base.DoFail(errors);
            blockScreenSignalTrigger.Fire(false);
        }
    }
}
