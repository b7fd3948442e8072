/*
 * Runs the crate-opening fullscreen and chains a follow-up step onto its close. Any open popup is
 * hidden first. The crates are copied into a queue for the content, and at most one one-shot
 * handler is subscribed to the reward-close signal: back to battle selection, or a bonus-crate ad
 * offer. The fullscreen is then shown.
 */
using System.Collections.Generic;
using UISignal;
using Zenject;

namespace BriroTia
{
    public class ShowOpenCrateFullScreenCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        Zendenor.IAdsManager adsManager;
        [Inject]
        PlayerModel playerModel;
        [Inject]
        ServerModel serverModel;
        [Inject]
        GameDataModel gameDataModel;
        [Inject]
        OpenCrateFullscreenContent openCrateFullscreenContent;
        [Inject]
        HidePopupSignal hidePopupSignal;
        [Inject]
        OnCreateRewardClose onCreateRewardClose;
        [Inject]
        ShowSelectBattleFullScreenCommand showSelectBattleFullScreenCommand;
        [Inject]
        ShowCrateInfoPopupCommand showCrateInfoPopupCommand;
        [Inject]
        TutorialManager tutorialManager;
        
        public void Execute(IList<CrateOpeningVO> list, Ref<bool> backToBattleScreen, Ref<bool> showBonusAd)
        {
            // Hides whatever popup is open before the fullscreen replaces it.
            hidePopupSignal.Fire(Popup.None);


            // A new Queue copies the incoming list, so the content can dequeue crates without
            // changing the caller's list.
            Queue<CrateOpeningVO> queue = new Queue<CrateOpeningVO>(list);
            openCrateFullscreenContent.Init(queue);

            // backToBattleScreen takes precedence over showBonusAd. When both are true, only the
            // battle-selection follow-up is subscribed. When both are false, nothing runs on
            // close.
            if (backToBattleScreen)
            {
                onCreateRewardClose += OnCreateRewardClose;
            }
            else if (showBonusAd)
            {
                onCreateRewardClose += ShowBonusAd; 
            }
            
            manager.Show(openCrateFullscreenContent.GetType(), string.Empty, false);
        }

        /// <summary>
        /// One-shot close handler. It unsubscribes itself before doing anything else, so a later
        /// crate close does not reopen battle selection.
        /// </summary>
        void OnCreateRewardClose()
        {
            onCreateRewardClose -= OnCreateRewardClose;
            
            showSelectBattleFullScreenCommand.Fire();
        }

        /// <summary>
        /// One-shot close handler that offers the bonus crate through a rewarded ad. It
        /// unsubscribes first, so the offer is checked once per Execute.
        /// </summary>
        void ShowBonusAd()
        {
            onCreateRewardClose -= ShowBonusAd;
            
            // The offer appears only when all three conditions hold: no tutorial is in progress, a
            // rewarded video ad is available, and the next bonus crate time has been reached by
            // the server's UTC clock.
            if(!tutorialManager.IsTutorialInProgress() && adsManager.IsRewardedVideoAdsAvailable() && playerModel.NextBonusCrateAvailableTime <= serverModel.UTCTime.Value)
            {
                // The crate to offer is looked up by the configured bonus crate id, then passed on
                // with -1 and the ConfirmAds info mode.
                CrateVO bonusCrate = gameDataModel.CrateModel.Get(gameDataModel.GameConfigs.BonusCrateId);
                showCrateInfoPopupCommand.Fire(bonusCrate, -1, CrateInfoMode.ConfirmAds);
            }
        }
    }
}
