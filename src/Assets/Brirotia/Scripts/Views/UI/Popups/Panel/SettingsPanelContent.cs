/*
 * Settings panel that reads and writes device-local preferences through PlayerPrefs and forwards
 * audio toggles to the audio manager. Each activation refreshes the labels from stored state:
 * music and SFX from the audio manager, vibration, language and the auto-move flag from
 * PlayerPrefs, plus the user id and version text, and it binds the rename buttons to whether the
 * player has set a name. The public handlers are button targets: toggles flip a stored 0/1 value
 * and relabel, a language change reloads the Loading scene, and the link buttons open external
 * pages.
 */
namespace BriroTia
{
    using UniRx;
    using UnityEngine;
    using UnityEngine.Networking;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using Zenject;

    public class SettingsPanelContent : BasePopupContent
    {
        [Inject]
        private ServerModel serverModel;
        [Inject]
        private PlayerModel playerModel;
        [Inject]
        private LoadSceneCommand loadSceneCommand;
        [Inject]
        private UISignal.AddPopupContentSignal addPopupContentSignal;
        [Inject]
        private ShowPlayerRenameCommand showPlayerRename;
        [Inject]
        private UISignal.DisplayMessageSignal displayMessageSignal;

        [SerializeField]
        private RagnaUIText vibrationLabel;

        [SerializeField]
        private RagnaUIText musicLabel;

        [SerializeField]
        private RagnaUIText sfxLabel;

        [SerializeField]
        private Button renameButton;

        [SerializeField]
        private Button renameUnavailableButton;

        [Header("Bottom screen")]
        [SerializeField]
        private RagnaUIText userIdLabel;

        [SerializeField]
        private RagnaUIText gameVersionLabel;

        private string language;
        private string privacyLink = "https://gamestudio.example/privacy-policy/";
        private string supportLink = "https://gamestudio.example/support/";
        private string termsLink = "https://gamestudio.example/terms-of-service/";
        /// <summary>
        /// Cached copy of the "PlayerMoveToTarget" preference, 0 or 1; loaded on activation and
        /// flipped by OnSetHeroAutomaticallyMoveClick.
        /// </summary>
        private int isHeroMoveToTarget;

        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }
        
        public override void OnActivated()
        {
            base.OnActivated();
            
            isHeroMoveToTarget = PlayerPrefs.GetInt("PlayerMoveToTarget", 0);
            UpdateMusicButton();
            UpdateSFXButton();
            // A missing key defaults to 1, so vibration counts as on until the player turns it
            // off.
            var vibrationValue = PlayerPrefs.GetInt("DO_VIBRATE_MOBILE", 1);
            vibrationLabel.text = vibrationValue == 1 ? "RC_GENERAL_BUTTON_071".ToLocalizedString() : "RC_GENERAL_BUTTON_072".ToLocalizedString();
            
            // Cached so SetLanguage can tell whether the chosen code differs; "EN" when nothing is
            // stored.
            language = PlayerPrefs.GetString("language", "EN");

            userIdLabel.text = string.Format("RC_GENERAL_PANEL_221".ToLocalizedString(), playerModel.UserId);
            gameVersionLabel.text = VersionNumber.Number + " " + serverModel.ServerName;
            // The rename buttons follow HasSetName for as long as this component lives, since
            // AddTo(this) disposes only when it is destroyed.
            playerModel.HasSetName.Subscribe(_ => RefreshRenameStatus()).AddTo(this);
            RefreshRenameStatus();
        }

        private void RefreshRenameStatus()
        {
            // Exactly one of the two buttons is visible: rename while no name has been set, the
            // unavailable button afterwards.
            renameButton.gameObject.SetActive(!playerModel.HasSetName.Value);
            renameUnavailableButton.gameObject.SetActive(playerModel.HasSetName.Value);
        }

        /// <summary>
        /// Choosing the current language does nothing; a different code is stored and the Loading
        /// scene is loaded so the new language takes effect.
        /// </summary>
        public void SetLanguage(string code)
        {
            if (language != code)
            {
                PlayerPrefs.SetString("language", code);
                loadSceneCommand.Fire("Loading");
            }
        }

        public void OnSetHeroAutomaticallyMoveClick()
        {
            // 1 becomes 0 and any other value becomes 1.
            isHeroMoveToTarget = (isHeroMoveToTarget == 1) ? 0 : 1;
            PlayerPrefs.SetInt("PlayerMoveToTarget", isHeroMoveToTarget);
        }

        public void OnVibrationClick()
        {
            UpdateVibrationButton();
        }

        public void OnMusicClick()
        {
            // Toggle first, then relabel, so the label reads the new state.
            audioManager.ToggleMusic();
            UpdateMusicButton();
        }

        public void OnSFXClick()
        {
            audioManager.ToggleSFX();
            UpdateSFXButton();
        }

        public void OnHelpClick()
        {
            Application.OpenURL(supportLink);
        }

        public void OnPrivacyClick()
        {
            Application.OpenURL(privacyLink);
        }

        public void OnTermsClick()
        {
            Application.OpenURL(termsLink);
        }

        public void ShowCredits()
        {
            addPopupContentSignal.Fire(typeof(CreditsPanelContent), "RC_GENERAL_PANEL_186".ToLocalizedString(), true);
        }

        public void OnRenameClick()
        {
            showPlayerRename.Fire();
        }

        public void OnRenameUnvailableClick()
        {
            displayMessageSignal.Fire(Language.Get("RC_NEGATIVE_ALERT_060"), MessageType.Negative);
        }

        private void UpdateVibrationButton()
        {
            // Flips the stored flag (1 becomes 0, anything else becomes 1), then updates the label
            // and PlayerPrefs to the new value.
            var vibrationValue = PlayerPrefs.GetInt("DO_VIBRATE_MOBILE", 1);
            if (vibrationValue == 1)
            {
                vibrationValue = 0;
            }
            else
            {
                vibrationValue = 1;
            }

            vibrationLabel.text = vibrationValue == 1 ? "RC_GENERAL_BUTTON_071".ToLocalizedString() : "RC_GENERAL_BUTTON_072".ToLocalizedString();
            PlayerPrefs.SetInt("DO_VIBRATE_MOBILE", vibrationValue);
        }

        private void UpdateMusicButton()
        {
            musicLabel.text = audioManager.IsMusicEnabled ? "RC_GENERAL_BUTTON_043".ToLocalizedString() : "RC_GENERAL_BUTTON_044".ToLocalizedString();
        }

        private void UpdateSFXButton()
        {
            sfxLabel.text = audioManager.IsSoundEnabled ? "RC_GENERAL_BUTTON_045".ToLocalizedString() : "RC_GENERAL_BUTTON_046".ToLocalizedString();
        }
    }
}
