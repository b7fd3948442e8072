/*
 * Claims the end-of-season reward through the "ClaimEndSeasonReward" service. Execute only
 * forwards to the base handler, and DoFail only to the base error display. On success the
 * block-screen signal fires with false and, when the response carries a crate, that crate opens in
 * the full-screen crate view.
 */
using Zenject;
using UnityEngine;

namespace BriroTia
{
    public class ClaimEndSeasonRewardCommand : BaseServiceSignal<ClaimEndSeasonRewardCommand, ClaimEndSeasonRewardRequestVO>
    {

    }

    public class ClaimEndSeasonRewardCommandHandler : BaseServiceCommandHandler<
        ClaimEndSeasonRewardRequestVOSerializer,
        ClaimEndSeasonRewardRequestVO,
        ClaimEndSeasonRewardResponseVOSerializer,
        ClaimEndSeasonRewardResponseVO>
    {
        [Inject]
        ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;

        [Inject]
        UISignal.BlockScreenSignal blockScreenSignal;

        public ClaimEndSeasonRewardCommandHandler()
        {
            this.serviceId = "ClaimEndSeasonReward";
        }

        public override void Execute(ClaimEndSeasonRewardRequestVO data)
        {
            base.Execute(data);
        }

        protected override void DoSuccess(ClaimEndSeasonRewardResponseVO data)
        {
            blockScreenSignal.Fire(false);

            // When the response has no crate, nothing is shown, but the block-screen signal has
            // already fired with false above.
            if (data.Crate != null)
            {
                showOpenCrateFullScreenCommand.Fire(new
                    System.Collections.Generic.List<CrateOpeningVO>() { data.Crate }, false, false);
            }
        }

        protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
        {
            base.DoFail(errors);
        }
    }
}
