/*
 * Home tab view. Init subscribes to server time, player, quest and resource values to keep the
 * league timer, the first-time offer countdown, the notification badges and the battle button
 * sprite current. It also spawns the environment's planet model and shows the league info and the
 * reward inbox crates. Each subscription is tied to this component's lifetime with AddTo(this).
 * Most public methods are UI entry points that only fire a command or signal.
 * OnTransitionCompleted removes itself after it runs, so it handles one loading transition.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UniRx;
using System.Collections.Generic;

namespace BriroTia
{
    public class HomePanel : MonoBehaviour
    {
        [Inject(Id = TabCamera.Home)]
        private CameraController cameraController;

        [Inject]
        private GlobalResourcesManager globalResourcesManager;

        [Inject]
        private PlayerModel playerModel;

        [Inject]
        private ResourcesModel<ResourcesVO> resourcesModel;

        [Inject]
        private ServerModel serverModel;

        [Inject]
        private BattleModel battleModel;

        [Inject]
        private MapModel mapModel;

        [Inject]
        private GameDataModel gameDataModel;

        [Inject]
        private QuestModel questModel;

		[Inject]
		private LoadBattleSceneCommand loadBattleSceneCommand;

        [Inject]
		private GetLeaderboardCommand getLeaderboardCommand;
		
        [Inject]
		private ShowLeaderboardPanelCommand showLeaderboardPanelCommand;

        [Inject]
		private ShowFirstTimeOfferPanelCommand showFirstTimeOfferPanelCommand;

		[Inject]
		private GetBattleReportCommand getBattleReportCommand;

        [Inject]
        private ShowRewardsInboxPanelCommand showRewardsInboxPanelCommand;

        [Inject]
        private ShowQuestsPanelCommand showQuestsPanelCommand;

        [Inject]
        private ShowNoCrateRewardWarningPopupCommand showNoCrateRewardWarningPopupCommand;

        [Inject]
        private ShowSelectBattleFullScreenCommand showSelectBattleFullScreenCommand;

        [Inject]
        private ShowConvertResourcesSmallCommand showConvertResourcesSmallCommand;

		[Inject]
		private UISignal.DisplayMessageSignal displayMessageSignal;

		[Inject]
		private UISignal.ShowPopupSignal showPopupSignal;

        [Inject]
        private UISignal.OpenCrateSignal openCrateSignal;

        [Inject]
        private ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;

        [Inject]
        private LoadingTransition loadingTransition;

        [Inject]
        private PVEMissionsModel PVEMissionsModel;

        [Inject]
        private TutorialSignal.OnLeaveColonySignal tutorialLeaveColonySignal;

        [Inject]
        private TutorialSignal.OnBattleButtonClick battleButtonClickSignal;

        [Inject]
        private GameManager gameManager;

        [Inject]
        private AudioManager audioManager;

        [Inject]
        private RewardListItem.Factory rewardListItemFactory;

        [Inject]
        private ModelSignal.DisplayCollectedHeroTokenSignal displayCollectedHeroTokenSignal;

        [Inject]
        private UISignal.SetVIPModeSignal setVIPModeSignal;

        [SerializeField]
        private HeroTokensParticleAttractor heroTokensParticleAttractor;

        [SerializeField]
        private TrophiesParticleAttractor trophiesParticleAttractor;

        [SerializeField]
        private GameObject newReportsNotification;

        [SerializeField]
        private GameObject questNotification;

        [SerializeField]
        private Transform planetAnchor;

        [SerializeField]
        private Transform cratesContainer;

        [SerializeField]
		private GameObject promotionArrow;

        [SerializeField]
		private RagnaUIText leagueNameLabel;

        [SerializeField]
        private RagnaUIText leagueTimerLabel;

        [SerializeField]
        private RawImage leagueIcon;

        [SerializeField]
        private RagnaUIText firstTimeOfferLabel;

        [SerializeField]
        private GameObject firstTimeOffer;

        [SerializeField]
        private Sprite[] battleBackgroundSprites;

        [SerializeField]
        private Image battleButton;

        [SerializeField]
        private Image tutorialBattleButton;

        /// <summary>
        /// Runs once after injection, so all subscriptions and spawned objects are created a single
        /// time per panel.
        /// </summary>
        [Inject]
        private void Init()
        {
            // On every UTC tick the season timer is refreshed and the offer countdown is
            // recomputed. For example, with an end time of 1000 and a current time of 940, 60
            // seconds remain and the offer is shown; at 1000 or later it is hidden.
            serverModel.UTCTime.Subscribe(x =>
            {
                leagueTimerLabel.text = BriroTiaExtensions.ToTimeString(serverModel.SeasonRemainingTime.Value);

                int firstTimeRemainingTime = playerModel.FirstTimeOfferEndTime - serverModel.UTCTime.Value;
                firstTimeOffer.SetActive(firstTimeRemainingTime > 0);
                if(firstTimeRemainingTime > 0)
                {
                    firstTimeOfferLabel.text = firstTimeRemainingTime.ToTimeString();
                }

            }).AddTo(this);

            playerModel.HasPendingBattleReports.Subscribe(x =>
             {
                 DoNotificationOnBattleReports(x);
             }).AddTo(this);

            // Starts hidden; the two subscriptions below set it from quest and resource state.
            questNotification.SetActive(false);
            questModel.IsQuestToClaim.Subscribe(_ =>
            {
                DoQuestNotification();
            }).AddTo(this);

            // A change in resources can make the quest crate affordable, so the badge is evaluated
            // again.
            resourcesModel.Resources.Subscribe(_ =>
            {
                DoQuestNotification();
            }).AddTo(this);

            // A change in any of the three crown counts picks the battle button sprite again.
            playerModel.Crowns.Subscribe(_ =>
            {
                UpdateBackgroundButton();
            }).AddTo(this);

            playerModel.PVOCrowns.Subscribe(_ =>
            {
                UpdateBackgroundButton();
            }).AddTo(this);

            playerModel.PVECrowns.Subscribe(_ =>
            {
                UpdateBackgroundButton();
            }).AddTo(this);

            //Planet
            var planet = Instantiate(globalResourcesManager.GetResourceById<GameObject>(gameDataModel.EnvironmentModel.Get(playerModel.EnvironmentId).PlanetResourceId), planetAnchor);
            // Centers the spawned planet on its anchor.
            planet.transform.localPosition = Vector3.zero;

            // The handler removes itself when it runs, so only the first completed transition
            // after Init triggers it.
            loadingTransition.OnOutCompleted += OnTransitionCompleted;

            LeagueVO league = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);
            // A PromotedThreshold of -1 means no promotion from this league. Otherwise the arrow
            // shows once trophies reach the threshold; for example, a threshold of 400 with 420
            // trophies shows it.
            promotionArrow.SetActive(league.PromotedThreshold == -1 ? false : playerModel.TrophiesCount >= league.PromotedThreshold);

            // The label shows the league's sort order number, not a localized name.
            leagueNameLabel.text = league.SortOrder.ToString();
            leagueIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(league.IconId);

            RefreshCrates();
        }

        public void OpenCrate(IList<CrateOpeningVO> list, Ref<bool> backToBattleScreen, Ref<bool> showBonusAd)
        {
			showOpenCrateFullScreenCommand.Fire(list, backToBattleScreen, showBonusAd);
        }


		public void TriggerHeroTokenCollect(Ref<Vector3> from)
		{
            heroTokensParticleAttractor.Trigger();
		}

        /// <summary>
        /// The badge shows if a quest is claimable or the player can already afford the quest crate
        /// reward's cost.
        /// </summary>
        private void DoQuestNotification()
        {
            questNotification.SetActive((questModel.IsQuestToClaim.Value || resourcesModel.HasEnoughResources(questModel.GetQuestCrateReward().Cost)));
        }

        /// <summary>
        /// Removes the current crate objects and then creates one item per reward in the inbox.
        /// Unity destroys the objects at the end of the frame, which allows the loop to iterate the
        /// container while destroying its children.
        /// </summary>
        private void RefreshCrates()
        {
            foreach(Transform crateTransform in cratesContainer)
            {
                BoomerangEffect be = crateTransform.GetComponent<BoomerangEffect>();
                if(be != null)
                {
                    // Stops the effect on each existing crate before it is destroyed.
                    be.Desactivate();
                }

                Destroy(crateTransform.gameObject);
            }

            List<RewardVO> rewards = playerModel.RewardsInbox;
            foreach (RewardVO vo in rewards)
            {
                RewardListItem item = rewardListItemFactory.Create();

                item.transform.SetParent(cratesContainer, false);
                item.Init(vo);

                // The effect is optional on the item, so it is started only when the component is
                // present.
                BoomerangEffect be = item.GetComponent<BoomerangEffect>();
                if(be != null)
                {
                    be.Init();
                    be.Activate();
                }
            }
        }

		public void OnSelectTab(Ref<TabName> index)
		{
			// The home camera is active only while the Home tab is selected. Selecting Home also
			// fires the tutorial signal.
			if((TabName)index == TabName.Home)
			{
				cameraController.gameObject.SetActive(true);
				tutorialLeaveColonySignal.Fire();
			}
			else
			{
				cameraController.gameObject.SetActive(false);
			}
		}

		public void OpenFirstTimeOffer()
		{
			showFirstTimeOfferPanelCommand.Fire();
		}

		public void OpenLog()
		{
			// Requests the reports and marks the existing ones as seen in the player model.
			getBattleReportCommand.Fire(new GetBattleReportRequestVO());
			playerModel.MarkBattleReportsAsSeen();
		}

		public void OpenSettings()
		{
			showPopupSignal.Fire(typeof(SettingsPanelContent), "RC_GENERAL_PANEL_186".ToLocalizedString(), true);
		}

        public void OpenRewardInbox()
        {
			showRewardsInboxPanelCommand.Fire();
        }

        public void OpenQuestsPanel()
        {
            showQuestsPanelCommand.Fire();
        }

        public void LeaderboardsClicked()
		{
			// Requests the leaderboard for the player's current league, then opens the panel.
			getLeaderboardCommand.Fire(new LeaderboardRequestVO(playerModel.CurrentLeague));
			showLeaderboardPanelCommand.Fire();
		}

        public void StartBattle()
        {
            showSelectBattleFullScreenCommand.Fire();
        }

        

		public void BattleTutorialClick()
		{
            battleButtonClickSignal.Fire();
		}

		/// <summary>
		/// After the transition finishes, this shows the hero token collection effect if PVE
		/// missions earned tokens, starts the trophy update and then unsubscribes.
		/// </summary>
		private void OnTransitionCompleted()
		{
			if(PVEMissionsModel.HasEarnedTokens())
			{
				displayCollectedHeroTokenSignal.Fire(transform.position);
			}

			trophiesParticleAttractor.ActivateTrophiesUpdate();


			loadingTransition.OnOutCompleted -= OnTransitionCompleted;
		}

		private void PlayPlanetLoop(bool play)
		{
			// The ambience loop name comes from the player's environment and is used both to play
			// and to stop the loop.
			string loopname = gameDataModel.EnvironmentModel.Get(playerModel.EnvironmentId).AmbienceLoopName;
			if(play)
			{
				audioManager.PlaySound(loopname);
			}
			else
			{
				audioManager.StopSound(loopname);
			}
		}

        /// <summary>
        /// Sprite 0 is used when any crown count reaches its crate requirement, and sprite 1
        /// otherwise. For example, 3 PVO crowns with 3 required selects sprite 0. Both buttons are
        /// kept on the same sprite.
        /// </summary>
        private void UpdateBackgroundButton()
        {
            if (playerModel.PVOCrowns.Value >= gameDataModel.GameConfigs.RequiredPVOCrownsToOpenCrate
                || playerModel.PVECrowns.Value >= gameDataModel.GameConfigs.RequiredPVECrownsToOpenCrate
                || playerModel.Crowns.Value >= gameDataModel.GameConfigs.RequiredCrownsToOpenCrate)
            {
				battleButton.sprite = battleBackgroundSprites[0];
                tutorialBattleButton.sprite = battleBackgroundSprites[0];
            }
            else
            {
                battleButton.sprite = battleBackgroundSprites[1];
                tutorialBattleButton.sprite = battleBackgroundSprites[1];
            }
        }

		private void DoNotificationOnBattleReports(bool isActive)
		{
            newReportsNotification.SetActive(isActive);
		}
	}
}
