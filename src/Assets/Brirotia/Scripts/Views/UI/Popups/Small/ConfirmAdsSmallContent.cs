/*
 * Small popup with one button that runs the two steps of a rewarded ad: in Confirm mode the button
 * plays a rewarded video, and in Open mode it claims the ad reward and closes the popup. Init
 * rewires the same button for the requested mode, so one instance serves both steps.
 */
namespace BriroTia
{
    using Zendenor;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public class ConfirmAdsSmallContent : BasePopupContent
    {
        [Inject]
        private IAdsManager adsManager;

        [Inject]
        private GetAdsRewardCommand getAdsRewardCommand;
        
        [Inject]
        private UISignal.HidePopupSignal hidePopupSignal;

        [SerializeField]
        private RagnaUIText infoLabel;

        [SerializeField]
        private RagnaUIText buttonLabel;

        [SerializeField]
        private Button button;

        [SerializeField]
        private GameObject dissmissBlocker;

        public override Popup Type
        {
            get
            {
                return Popup.Small;
            }
        }

        /// <summary>
        /// Confirm asks the player to watch the ad; Open offers the reward afterwards.
        /// </summary>
        public enum Mode
        {
            Confirm,
            Open
        }

        public void Init(Mode mode)
        {
            // HACK UNITY ADS
            BadConnectionManager.Instance.UnityAdsHack = true;
            // Clearing listeners before a mode adds its own keeps repeated Init calls from
            // stacking handlers.
            button.onClick.RemoveAllListeners();
            button.gameObject.SetActive(true);

            switch (mode)
            {
                case Mode.Confirm:
                    SetUpConfirmMode();
                    break;

                case Mode.Open:
                    SetUpOpenMode();
                    break;
            }
        }

        private void SetUpConfirmMode()
        {
            // The dismiss blocker is off in Confirm mode and on in Open mode.
            dissmissBlocker.SetActive(false);

            button.onClick.AddListener(OnWatchAds);
            infoLabel.text = "RC_GENERAL_PANEL_160".ToLocalizedString();
            buttonLabel.text = "RC_GENERAL_BUTTON_034".ToLocalizedString();
        }

        private void SetUpOpenMode()
        {
            dissmissBlocker.SetActive(true);

            button.onClick.AddListener(OnGetAdsReward);
            infoLabel.text = "RC_GENERAL_PANEL_174".ToLocalizedString();
            buttonLabel.text = "RC_GENERAL_BUTTON_029".ToLocalizedString();
        }

        private void OnWatchAds()
        {
            // Removing the listener and hiding the button stop a second tap while the ad plays.
            button.onClick.RemoveAllListeners();
            audioManager.MuteAudio();
            adsManager.ShowRewardedVideoAds(OnAdsCallback);
            button.gameObject.SetActive(false);
        }

        private void OnAdsCallback(bool success)
        {
            // Audio is restored whether or not the ad succeeded.
            audioManager.UnmuteAudio();
        }

        private void OnGetAdsReward()
        {
            getAdsRewardCommand.Fire(new GetAdsRewardRequestVO());
            hidePopupSignal.Fire(Popup.Small);
        }
    }
}
