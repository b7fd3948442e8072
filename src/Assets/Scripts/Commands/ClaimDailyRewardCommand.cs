/*
 * Claims the daily reward through the "ClaimDailyReward" service without blocking the screen. On
 * success the next availability time given by the server is stored on the player model. On both
 * success and failure the check-popup-to-open signal fires, so its listeners are told either way.
 */
using Zenject;
using UnityEngine;

namespace BriroTia
{
    public class ClaimDailyRewardCommand : BaseServiceSignal<ClaimDailyRewardCommand, ClaimDailyRewardRequestVO>
    {

    }

    public class ClaimDailyRewardCommandHandler : BaseServiceCommandHandler<
        ClaimDailyRewardRequestVOSerializer,
        ClaimDailyRewardRequestVO,
        ClaimDailyRewardResponseVOSerializer,
        ClaimDailyRewardResponseVO>
    {
        [Inject]
        ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;

        [Inject]
        PlayerModel playerModel;

        [Inject]
        PopupManager popupManager;

        [Inject]
        private UISignal.CheckPopupToOpensignal checkPopupToOpensignal;

        public ClaimDailyRewardCommandHandler()
        {
            this.serviceId = "ClaimDailyReward";
        }

        protected override void DoSuccess(ClaimDailyRewardResponseVO data)
        {
            // Taken as-is from the response rather than computed on the client, unlike the ads,
            // bonus crate and discard handlers, which add a configured cooldown to the server
            // clock.
            playerModel.NextDailyRewardAvailableTime = data.NextDailyRewardAvailableTime;
            checkPopupToOpensignal.Fire();

        }

        protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
        {
            base.DoFail(errors);
            checkPopupToOpensignal.Fire();
        }
    }
}
