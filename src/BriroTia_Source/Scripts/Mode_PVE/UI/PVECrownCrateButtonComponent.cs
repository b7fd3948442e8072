/*
 * Keeps a crown-crate button in step with the player's PVE crown count and lets the player claim
 * the crate once enough crowns are collected. Injection stores the models and command, prepares
 * the effect on the open group, then subscribes to the crown count so each change re-runs the
 * progress update. That update writes the label and slider and switches between the ready and
 * collecting visuals. The click handler checks the same threshold again before it fires the claim
 * command.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Zenject;


namespace BriroTia
{
    public class PVECrownCrateButtonComponent : MonoBehaviour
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
            // The BoomerangEffect must sit on the openGroup object itself; it is initialised here
            // once and only activated later from the progress update.
            boomerangEffect = openGroup.GetComponent<BoomerangEffect>();
            boomerangEffect.Init();

            currentCrownCrateCount = playerModel.PVECrowns.Value;

            // A ReactiveProperty pushes its current value on subscribe, so the UI is filled in at
            // injection time. AddTo ties the subscription to this GameObject, so it ends when the
            // object is destroyed.
            playerModel.PVECrowns
                .Subscribe(_ =>
                {
                    UpdateCrateProgress();
                }).AddTo(this);
        }

        private void UpdateCrateProgress()
        {
            currentCrownCrateCount = playerModel.PVECrowns.Value;
            // The label reads as current over required, e.g. 7 crowns of 10 shows "7/10".
            crateProgressLabel.text = playerModel.PVECrowns.Value.ToFormattedPrice() + "/" + gameDataModel.GameConfigs.RequiredPVECrownsToOpenCrate.ToFormattedPrice();
            // Both values are cast to float so the ratio is fractional: 7 of 10 gives 0.7 rather
            // than the integer result 0.
            crateProgressSlider.value = (float) playerModel.PVECrowns.Value / (float)gameDataModel.GameConfigs.RequiredPVECrownsToOpenCrate;

            // The check reads back the slider's value after assignment, so 10 of 10 (1.0) starts
            // the effect on the open group.
            if(crateProgressSlider.value >= 1.0f)
            {
                boomerangEffect.Activate();
            }
            

            // This compares the raw integers. The background array needs at least three sprites:
            // index 1 is used when the crate is ready and index 2 while it is still filling.
            if (playerModel.PVECrowns.Value >= gameDataModel.GameConfigs.RequiredPVECrownsToOpenCrate)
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
            // The threshold is checked again here so a click below the requirement only shows a
            // localized negative message and returns.
            if(playerModel.PVECrowns.Value < gameDataModel.GameConfigs.RequiredPVECrownsToOpenCrate)
            {
                var message = "RC_NEGATIVE_ALERT_043";
                displayMessageSignal.Fire(message.ToLocalizedString(), MessageType.Negative);
                return;
            }

            // The crate type in the request tells the claim command that this is the PVE crown
            // crate.
            claimCrownChestCommand.Fire(new ClaimCrownChestServiceRequestVO(CrateType.PVE));
        }
    }
}
