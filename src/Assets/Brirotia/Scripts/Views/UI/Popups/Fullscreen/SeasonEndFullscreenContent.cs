/*
 * Season-end screen that starts a data reload on Start and shows a spinner until OnDataReloaded
 * swaps the spinner for the continue button and fires the season animation end signal. Continue
 * loads the game scene. PlayFade sets an overlay fully opaque, fades it out over one second, then
 * disables it.
 */
namespace BriroTia
{
    using DG.Tweening;
    using UnityEngine;
    using Zenject;

    public class SeasonEndFullscreenContent : BasePopupContent
    {
        [Inject]
        private ReloadDataCommand reloadDataCommand;
        [Inject]
        private LoadSceneCommand loadSceneCommand;
        [Inject]
        private TutorialSignal.SeasonAnimEnd seasonAnimEnd;

        [SerializeField]
        private CanvasGroup fade;
        [SerializeField]
        private GameObject loadingSpinner;
        [SerializeField]
        private GameObject continueButton;

        public override Popup Type
        {
            get
            {
                return Popup.Fullscreen;
            }
        }

        private void Start()
        {
            loadingSpinner.SetActive(true);
            continueButton.SetActive(false);
            // The spinner and button are set before firing, so the button stays hidden until the
            // reload reports back.
            reloadDataCommand.Fire();
        }

        public void PlayFade()
        {
            fade.gameObject.SetActive(true);
            fade.alpha = 1f;
            fade.DOFade(0f, 1f).OnComplete(() => fade.gameObject.SetActive(false));
        }

        public void OnDataReloaded()
        {
            loadingSpinner.SetActive(false);
            continueButton.SetActive(true);
            seasonAnimEnd.Fire();
        }

        public void OnContinueClick()
        {
            loadSceneCommand.Fire(SceneList.GAME);
        }
    }
}
