/*
 * Keeps a crown-crate button in step with the player's PVO crown count and lets the player claim
 * the PVO crate once the configured number of crowns is reached. At injection it stores its
 * dependencies, initialises the effect on the open group and subscribes to PVOCrowns, and every
 * change re-runs the progress update. That update rewrites the count label and slider and switches
 * the highlight, groups and background sprite. The click handler checks the threshold again before
 * it fires the claim.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Zenject;


namespace BriroTia
{
    public class PVOCrownCrateButtonComponent : MonoBehaviour
    {
        [SerializeField] private Slider crateProgressSlider;
        [SerializeField] private GameObject highlight;
        [SerializeField] private GameObject openGroup;
        [SerializeField] private GameObject availableGroup;
        [SerializeField] private Sprite[] crownCrateBackgroundSprites;
        [SerializeField] private Image crownCrateBackground;
        [SerializeField] private RagnaUIText crateProgressLabel;

        private GameDataModel gameDataModel;
        private PlayerModel playerModel;
        private ClaimCrownChestCommand claimCrownChestCommand;
        private UISignal.DisplayMessageSignal displayMessageSignal;

        private int currentCrownCrateCount;
        private int remainingTime;
        private Tweener crownTweener;
        private BoomerangEffect boomerangEffect;

        [Inject]
        public void Constructor(PlayerModel playerModel, GameDataModel gameDataModel, ClaimCrownChestCommand claimCrownChestCommand, UISignal.DisplayMessageSignal displayMessageSignal)
        {
            this.playerModel = playerModel;
            this.gameDataModel = gameDataModel;
            this.claimCrownChestCommand = claimCrownChestCommand;
            this.displayMessageSignal = displayMessageSignal;
            // The openGroup object must carry a BoomerangEffect; it is initialised once here and
            // triggered only when the slider is full.
            boomerangEffect = openGroup.GetComponent<BoomerangEffect>();
            boomerangEffect.Init();

            currentCrownCrateCount = playerModel.PVOCrowns.Value;

            // The subscription gets the property's current value right away, so the label and
            // slider are set before any change happens. AddTo disposes it along with this
            // GameObject.
            playerModel.PVOCrowns
                .Subscribe(_ =>
                {
                    UpdateCrateProgress();
                }).AddTo(this);
        }

        private void UpdateCrateProgress()
        {
            currentCrownCrateCount = playerModel.PVOCrowns.Value;
            // The text has the form current/required, e.g. "3/8" for 3 of 8 PVO crowns.
            crateProgressLabel.text = playerModel.PVOCrowns.Value.ToFormattedPrice() + "/" + gameDataModel.GameConfigs.RequiredPVOCrownsToOpenCrate.ToFormattedPrice();
            // The float casts give a fraction: 3 of 8 is 0.375. Integer division would give 0.
            crateProgressSlider.value = (float) playerModel.PVOCrowns.Value / (float)gameDataModel.GameConfigs.RequiredPVOCrownsToOpenCrate;

            // This uses the slider's value as assigned just above; a full bar (1.0) activates the
            // effect.
            if(crateProgressSlider.value >= 1.0f)
            {
                boomerangEffect.Activate();
            }
            

            // Ready state at or above the requirement. crownCrateBackgroundSprites must hold at
            // least three entries, since index 1 and index 2 are both read.
            if (playerModel.PVOCrowns.Value >= gameDataModel.GameConfigs.RequiredPVOCrownsToOpenCrate)
            {
                highlight.SetActive(true);
                openGroup.SetActive(true);
                availableGroup.SetActive(false);
                crownCrateBackground.sprite = crownCrateBackgroundSprites[1];
            }
            else
            {
                highlight.SetActive(false);
                availableGroup.SetActive(true);
                openGroup.SetActive(false);
                crownCrateBackground.sprite = crownCrateBackgroundSprites[2];

            }
        }

        public void OpenCrateButtonClicked()
        {
            // With too few crowns the button only raises a localized negative message and makes no
            // claim.
            if(playerModel.PVOCrowns.Value < gameDataModel.GameConfigs.RequiredPVOCrownsToOpenCrate)
            {
                var message = "RC_NEGATIVE_ALERT_065";
                displayMessageSignal.Fire(message.ToLocalizedString(), MessageType.Negative);
                return;
            }

            // Claims with CrateType.PVO, so the same claim command serves this crate and the PVE
            // one.
            claimCrownChestCommand.Fire(new ClaimCrownChestServiceRequestVO(CrateType.PVO));
        }
    }
}
