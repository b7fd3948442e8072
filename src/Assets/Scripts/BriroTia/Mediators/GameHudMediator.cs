/*
 * Drives the game HUD: it keeps the season timer label current, turns the notification badges on
 * the hero, shop, colony and home tabs on and off, slides the tab content strip and fades or
 * enables the HUD canvases. Zenject calls Init after injection, and Init hooks badge refreshers to
 * signals and UniRx streams. Stream subscriptions end with this object through AddTo, while signal
 * handlers are removed by hand in OnDestroy. Each badge is recomputed from the models on every
 * call, with no badge state stored here.
 */
#region

using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

#endregion

namespace BriroTia {
  public class GameHudMediator : MonoBehaviour {
    [Inject]
    UISignal.ShowShopSignal showShopSignalTrigger;

    [Inject]
    UISignal.QuestsChangedSignal questsChangedSignal;

    [Inject]
    UISignal.UpdateNotification updateNotificationSignal;

    [Inject]
    MapSignal.TombestoneUpdateSignal tombestoneUpdateSignal;

    [Inject]
    ModelSignal.HeroCardUpdateSignal heroLevelUpSignal;

    [Inject]
    ServerModel serverModel;

    [Inject]
    ResourcesModel<ResourcesVO> resourcesModel;

    [Inject]
    PlayerModel playerModel;

    [Inject]
    HeroModel heroModel;

    [Inject]
    GameManager gameManager;

    [Inject]
    QuestModel questModel;
    
    [Inject]
    MapView mapView;

    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] Canvas canvas;
    [SerializeField] Canvas screenSpaceCanvas;
    [SerializeField] RagnaUIText timerLabel;
    [SerializeField] GameObject playerInfosHeader;

    [SerializeField] float animationTime;
    [SerializeField] RectTransform content;

    [SerializeField] GameObject newHeroNotificationIcon;
    [SerializeField] GameObject shopTabNotificationIcon;
    [SerializeField] GameObject homeNotification;
    [SerializeField] GameObject colonyTabNotification;

    [SerializeField] Button shopButton;
    [SerializeField] Button heroButton;
    [SerializeField] Button colonyButton;

    public bool IsTabSwitchLocked { get; set; }

    public float AnimationTime {
      get { return animationTime; }
    }

    [Inject]
    void Init() {
      updateNotificationSignal += DoColonyNotification;
      updateNotificationSignal += DoShopNotification;
      updateNotificationSignal += DoHeroNotification;

      serverModel.SeasonRemainingTime.Subscribe(_ => {
        timerLabel.text = serverModel.SeasonRemainingTime.Value.ToTimeString(false);
      }).AddTo(this);

      tombestoneUpdateSignal += DoColonyNotification;

      heroLevelUpSignal += DoHeroNotification;
      questsChangedSignal += DoHomeNotification;

      homeNotification.SetActive(false);

      // This handler checks only the new-hero flag and the button state, whereas
      // DoHeroNotification also lights the badge for a hero that can level up.
      heroModel.hasNewHero.Subscribe(a => {
        newHeroNotificationIcon.SetActive(a && heroButton.IsInteractable());
      }).AddTo(this);

      serverModel.UTCTime.Subscribe(_ => {
        // A value at or below zero means the availability time has arrived. For example,
        // availability 1000 minus UTC 1000 gives 0, so the shop badge turns on if the button is
        // interactable.
        int remainingTimeOffer = playerModel.NextShopOfferAvailability.Value - serverModel.UTCTime.Value;
        int remainingTimeAd = playerModel.NextAdsCrateAvailability.Value - serverModel.UTCTime.Value;

        shopTabNotificationIcon.SetActive((remainingTimeOffer <= 0 || remainingTimeAd <= 0) && shopButton.IsInteractable());
      }).AddTo(this);

      playerModel.IsNewBuilding.Subscribe(_ => DoColonyNotification()).AddTo(this);

      playerModel.IsNewStructure.Subscribe(_ => { DoHomeNotification(); })
        .AddTo(this);

      playerModel.HasPendingBattleReports.Subscribe(_ => { DoHomeNotification(); })
        .AddTo(this);

      resourcesModel.Resources.Subscribe(_ => { DoHomeNotification(); })
        .AddTo(this);
      
      DoHeroNotification();
    }

    /// <summary>
    /// Only the signal handlers need removing here, because the stream subscriptions were bound to
    /// this object with AddTo.
    /// </summary>
    void OnDestroy() {
      tombestoneUpdateSignal -= DoColonyNotification;
      heroLevelUpSignal -= DoHeroNotification;
      questsChangedSignal -= DoHomeNotification;

      updateNotificationSignal -= DoColonyNotification;
      updateNotificationSignal -= DoShopNotification;
      updateNotificationSignal -= DoHeroNotification;
    }

    void DoHeroNotification() {
      // && binds tighter than ||, so a hero that can level up lights the badge even when the hero
      // button is not interactable.
      newHeroNotificationIcon.SetActive(heroModel.hasNewHero.Value && heroButton.IsInteractable() || heroModel.IsHeroLevelable());
    }

    void DoHomeNotification() {
      // Any one of these four conditions shows the home badge, and button interactability is not
      // checked.
      if (playerModel.NewStructureIdList.Count > 0 || playerModel.HasPendingBattleReports.Value || questModel.IsQuestToClaim.Value
         || resourcesModel.HasEnoughResources(questModel.GetQuestCrateReward().Cost)) {
        homeNotification.SetActive(true);
      } else {
        homeNotification.SetActive(false);
      }
    }

    void DoColonyNotification() {
      // The parentheses make an interactable colony button a requirement for either cause.
      if ((playerModel.NewBuidingIdList.Count > 0 ||
          mapView.IsTombstonesToRecolt()) && colonyButton.IsInteractable()) {
        colonyTabNotification.SetActive(true);
      } else {
        colonyTabNotification.SetActive(false);
      }
    }

    void DoShopNotification() {
      shopTabNotificationIcon.SetActive((playerModel.NextShopOfferAvailability.Value - serverModel.UTCTime.Value <= 0 || 
                                         playerModel.NextAdsCrateAvailability.Value - serverModel.UTCTime.Value <= 0) && shopButton.IsInteractable());
    }

    public void OpenShopTab() {
      showShopSignalTrigger.Fire(true);
    }

    public void OnTabSelected(Ref<TabName> tabName) {
      var tabId = (int)tabName.Value;

      // A tab id n maps to (n - 0.5) / 5 of the strip's 7500 width. Tab 1 gives 0.1, so x = -750,
      // and tab 3 gives 0.5, so x = -3750.
      var offsetNormalized = (tabId - 1f + 0.5f) / 5f;
      content.DOAnchorPosX(-offsetNormalized * 7500f, animationTime);
      // The player info header stays visible only on the Home and Colony tabs.
      playerInfosHeader.SetActive(tabName == TabName.Home || tabName == TabName.Colony);
    }

    public void Show() {
      // The fade uses a fixed 0.3 seconds rather than animationTime.
      canvasGroup.DOFade(1, 0.3f);
    }

    public void Hide() {
      canvasGroup.DOFade(0, 0.3f);
    }

    public void OnSetHUDEnabled(Ref<bool> value) {
      // The world canvas and the screen-space canvas are always switched together.
      canvas.enabled = value;
      screenSpaceCanvas.enabled = value;
    }
  }
}
