/*
 * Claims the crown chest through the "ClaimCrownChest" service and blocks the screen after the
 * request is sent. On success the block-screen signal fires with false and the rewarded crate
 * opens in the full-screen crate view. On failure the screen is unblocked before the base handler
 * shows the error messages.
 */
using Zenject;
using UnityEngine;

namespace BriroTia
{
    public class ClaimCrownChestCommand : BaseServiceSignal<ClaimCrownChestCommand, ClaimCrownChestServiceRequestVO>
    {

    }

    public class ClaimCrownChestCommandHandler : BaseServiceCommandHandler<
        ClaimCrownChestServiceRequestVOSerializer,
        ClaimCrownChestServiceRequestVO,
        ClaimCrownChestServiceResponseVOSerializer,
        ClaimCrownChestServiceResponseVO>
    {
        [Inject]
        ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;

        [Inject]
        UISignal.BlockScreenSignal blockScreenSignal;

        [Inject]
        PlayerModel playerModel;

        public ClaimCrownChestCommandHandler()
        {
            this.serviceId = "ClaimCrownChest";
        }

        public override void Execute(ClaimCrownChestServiceRequestVO data)
        {
            base.Execute(data);
            blockScreenSignal.Fire(true);
        }

        protected override void DoSuccess(ClaimCrownChestServiceResponseVO data)
        {
            blockScreenSignal.Fire(false);
            // The single reward is wrapped in a one-item list because the full-screen command
            // takes a list of CrateOpeningVO. The flags here are true, false, whereas the other
            // crate handlers in this code pass false, false.
            showOpenCrateFullScreenCommand
                .Fire(new System.Collections.Generic.List<CrateOpeningVO>() { data.Reward }, true, false);
        }

        protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
        {
            blockScreenSignal.Fire(false);
            base.DoFail(errors);
        }
    }
}
