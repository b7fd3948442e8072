/*
 * Drives the crown-crate button from two UniRx streams: crown count and server time. Crown changes
 * update the label, the slider and the ready/collecting state. Server time updates the cooldown to
 * NextCrownCrateAvailability. Both subscriptions run once at once on subscribe; the timer one runs
 * second, so an active cooldown overrides the crown state at start. Clicking either sends the
 * claim command or shows a negative alert.
 */
using Zendenor.Analytics;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniRx;

namespace BriroTia
{
    public class CrownCrateButtonComponent : MonoBehaviour{

    [SerializeField] private Slider crateProgressSlider;
    [SerializeField] private Image crateSliderOverlay;
    [SerializeField] private RagnaUIText crateCoolDownLabel;
    [SerializeField] private GameObject highlight;
    [SerializeField] private GameObject openGroup;
    [SerializeField] private GameObject availableGroup;
    [SerializeField] private GameObject notAvailableGroup;
    /// <summary>
    /// Background sprites are indexed 0 for cooldown, 1 for ready to open and 2 for still
    /// collecting, so at least three are needed.
    /// </summary>
    [SerializeField] private Sprite[] crownCrateBackgroundSprites;
    [SerializeField] private Image crownCrateBackground;
    [SerializeField] RagnaUIText crateProgressLabel;

    GameDataModel gameDataModel;
    PlayerModel playerModel;
    ServerModel serverModel;
    ClaimCrownChestCommand claimCrownChestCommand;
    UISignal.DisplayMessageSignal displayMessageSignal;
    int currentCrownCrateCount;
    int remainingTime;
    Tweener crownTweener;
    BoomerangEffect boomerangEffect;
    [SerializeField] float sliderTweenDuration = 0.5f;
    [SerializeField] float collectDelay = 1.5f;

    [Zenject.Inject]
    public void Constructor(ServerModel serverModel, PlayerModel playerModel, GameDataModel gameDataModel, ClaimCrownChestCommand claimCrownChestCommand, UISignal.DisplayMessageSignal displayMessageSignal)
    {
        this.serverModel = serverModel;
        this.playerModel = playerModel;
        this.gameDataModel = gameDataModel;
        this.claimCrownChestCommand = claimCrownChestCommand;
        this.displayMessageSignal = displayMessageSignal;

        // openGroup must carry a BoomerangEffect; it is fetched and initialized before the
        // subscriptions below can call Activate.
        boomerangEffect = openGroup.GetComponent<BoomerangEffect>();
        boomerangEffect.Init();

        currentCrownCrateCount = playerModel.Crowns.Value;
        // AddTo ties both subscriptions to this component's lifetime.
        playerModel.Crowns.Subscribe(_ =>
        {
            UpdateCrateProgress();
        }).AddTo(this);

        serverModel.UTCTime.Subscribe(_ =>
         {
            // Example: availability 1000 and server time 940 give a cooldown of 60, so the timer
            // state is shown. A zero or negative value falls through to the crown-based states.
            int cooldown = playerModel.NextCrownCrateAvailability.Value - serverModel.UTCTime.Value;
            UpdateTimer(cooldown);
         }).AddTo(this);

    }

    private void UpdateCrateProgress()
    {
        currentCrownCrateCount = playerModel.Crowns.Value;
        crateProgressLabel.text = playerModel.Crowns.Value.ToFormattedPrice().ToString() + "/" + gameDataModel.GameConfigs.RequiredCrownsToOpenCrate.ToFormattedPrice().ToString();

        // The cast to float keeps the fraction: 5 crowns of 10 required gives 0.5, and 10 or more
        // reaches 1, which triggers the boomerang effect.
        crateProgressSlider.value = playerModel.Crowns.Value / (float)gameDataModel.GameConfigs.RequiredCrownsToOpenCrate;

        if (crateProgressSlider.value >= 1)
        {
            boomerangEffect.Activate();
        }
        if (playerModel.Crowns.Value >= gameDataModel.GameConfigs.RequiredCrownsToOpenCrate)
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
        // When there are too few crowns, the remaining time stored by UpdateTimer picks the alert:
        // one key while a cooldown runs, another otherwise.
        if (playerModel.Crowns.Value < gameDataModel.GameConfigs.RequiredCrownsToOpenCrate)
        {
            string message = remainingTime > 0 ? "RC_NEGATIVE_ALERT_030" : "RC_NEGATIVE_ALERT_029";
            displayMessageSignal.Fire(message.ToLocalizedString(), MessageType.Negative);
            return;
        }

        
        claimCrownChestCommand.Fire(new ClaimCrownChestServiceRequestVO(CrateType.Crown));
    }

    /// <summary>
    /// Unlike UpdateCrateProgress, this also sets notAvailableGroup, hiding it whenever no cooldown
    /// is running.
    /// </summary>
    private void UpdateTimer(int remainingTime)
    {
        this.remainingTime = remainingTime;
        if (remainingTime > 0)
        {
            highlight.SetActive(false);
            availableGroup.SetActive(false);
            openGroup.SetActive(false);
            notAvailableGroup.SetActive(true);
            crateCoolDownLabel.text = remainingTime.ToTimeString(false);
            crownCrateBackground.sprite = crownCrateBackgroundSprites[0];
        }
        else if (playerModel.Crowns.Value >= gameDataModel.GameConfigs.RequiredCrownsToOpenCrate)
        {
            highlight.SetActive(true);
            openGroup.SetActive(true);
            availableGroup.SetActive(false);
            notAvailableGroup.SetActive(false);
            crownCrateBackground.sprite = crownCrateBackgroundSprites[1];
        }
        else
        {
            highlight.SetActive(false);
            availableGroup.SetActive(true);
            openGroup.SetActive(false);
            notAvailableGroup.SetActive(false);
            crownCrateBackground.sprite = crownCrateBackgroundSprites[2];
        }
    }
}
}
