/*
 * Configures the Zenject container that the game's services, models and signals are resolved from.
 * InstallBindings registers models first, then signal declarations, then managers and command
 * handlers, and finally the loading transition prefab. Most services are container-created shared
 * singletons, while the tutorial popup, loading transition and audio manager are instantiated from
 * prefabs assigned to this component's public fields. Many signals are bound to a handler method,
 * so firing such a signal calls that method on a container-managed instance. Commands follow one
 * shape: a command signal carrying a request value object is routed to a handler's Execute.
 */
using UnityEngine;
using Zenject;
using Zendenor;
using Zendenor.Analytics;
using System;
using BriroTia;

namespace BriroTia
{
	/// <summary>
	/// Installer component whose InstallBindings Zenject calls while building the container;
	/// registrations are only recorded here, and instances are created when they are first
	/// resolved, except for bindings marked NonLazy.
	/// </summary>
	public class GlobalInstaller : MonoInstaller
	{
        /// <summary>
        /// Prefab references set in the Inspector; each is instantiated through a
        /// FromComponentInNewPrefab binding, so an unassigned field leaves that binding with no
        /// prefab to instantiate.
        /// </summary>
        public TutorialPopupManager tutorialPopup = null;
        public LoadingTransition loadingTransition = null;
        public AudioManager audioManager = null;

        /// <summary>
        /// Handler bindings in BindModels attach to signals that DeclareSignals declares, so both
        /// calls must stay in this installer for each bound handler to have its signal declared.
        /// </summary>
        public override void InstallBindings()
		{
            BindModels();
            DeclareSignals();
            BindManagers();

            // Bound outside BindManagers, but like the others it is a single instance that Zenject
            // creates from the loadingTransition prefab when first needed.
            Container.Bind<LoadingTransition>().FromComponentInNewPrefab(loadingTransition).AsSingle();    
		}

		private void BindManagers()
		{
            Container.DeclareSignal<ShowDownloadPopupCommand>();

            // Consumers that ask for IAssetBundleManager receive RagnaAssetBundleManager, so
            // switching the implementation needs only this line.
            Container.Bind<IAssetBundleManager>().To<RagnaAssetBundleManager>().FromNew().AsSingle();
            Container.Bind<ConsoleCommands>().FromNew().AsSingle();
            Container.Bind<RagnaLogManager>().FromNew().AsSingle();
            Container.Bind<GlobalResourcesManager>().FromNew().AsSingle();
            Container.Bind<GameSparksManager>().FromNew().AsSingle();            
            // Unlike the surrounding FromNew services, AudioManager comes from instantiating the
            // audioManager prefab and taking its AudioManager component.
            Container.Bind<AudioManager>().FromComponentInNewPrefab(audioManager).AsSingle();
            // Creates a new GameObject with a GameManager component added, so no prefab is needed
            // for it.
            Container.Bind<GameManager>().FromNewComponentOnNewGameObject().AsSingle();

            Container.Bind<NetworkManager>().FromNew().AsSingle();            
            Container.Bind<LogManager>().FromNew().AsSingle();
            // Each service below is bound twice, once by its concrete type and once by its
            // interface, so it can be injected under either name.
            Container.Bind<ILogManager>().To<LogManager>().FromNew().AsSingle();
            Container.Bind<Zendenor.ILogger>().To<UnityLogger>().FromNew().AsSingle();
            Container.Bind<UnityAnalyticsTarget>().FromNew().AsSingle();
            // IAnalyticsTarget receives three bindings (Unity, Amplitude, Facebook), so a consumer
            // must ask for a list of IAnalyticsTarget to get all of them; a request for a single
            // IAnalyticsTarget would find several matches.
            Container.Bind<IAnalyticsTarget>().To<UnityAnalyticsTarget>().FromNew().AsSingle();
            Container.Bind<AmplitudeAnalyticsTarget>().FromNew().AsSingle();
            // WhenInjectedInto limits this string to AmplitudeAnalyticsTarget, so other classes
            // that inject a plain string do not receive it.
            Container.BindInstance("YOUR_AMPLITUDE_API_KEY").WhenInjectedInto<AmplitudeAnalyticsTarget>();
            Container.Bind<IAnalyticsTarget>().To<AmplitudeAnalyticsTarget>().FromNew().AsSingle();
            Container.Bind<FacebookAnalyticsTarget>().FromNew().AsSingle();
            Container.Bind<IAnalyticsTarget>().To<FacebookAnalyticsTarget>().FromNew().AsSingle();
            Container.Bind<RagnaAnalyticsManager>().FromNew().AsSingle();
            Container.Bind<IAnalyticsManager>().To<RagnaAnalyticsManager>().FromNew().AsSingle();
            Container.Bind<ZenrorelAndroidNotificationManager>().FromNew().AsSingle();
            Container.Bind<INotificationManager>().To<ZenrorelAndroidNotificationManager>().FromNew().AsSingle();
            Container.Bind<HeyZapAdsManager>().FromNew().AsSingle();
            Container.Bind<IAdsManager>().To<HeyZapAdsManager>().FromNew().AsSingle();
            // Binding HeyZapAdsManager to IInitializable lets Zenject call its Initialize method
            // once the container has been built, in addition to exposing it as IAdsManager.
            Container.Bind<IInitializable>().To<HeyZapAdsManager>().FromNew().AsSingle();
            Container.Bind<AndroidSocialGameManager>().FromNew().AsSingle();
            Container.Bind<ISocialGameManager>().To<AndroidSocialGameManager>().FromNew().AsSingle();
            Container.Bind<RagnaProductManager>().FromNew().AsSingle();
            Container.Bind<IProductShopManager>().To<RagnaProductManager>().FromNew().AsSingle();

            Container.DeclareSignal<PurchasePackCommand>();
            // Firing PurchasePackCommand with a PurchasePackRequestVO calls
            // PurchasePackCommandHandler.Execute with that request; the quest, operation, FTUE,
            // cheat, user name and logger commands below use the same declare-then-bind pattern.
            Container.BindSignal<PurchasePackRequestVO, PurchasePackCommand>().To<PurchasePackCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetUserQuestsServiceCommand>();
            Container.BindSignal<GetUserQuestsRequestVO, GetUserQuestsServiceCommand>().To<GetUserQuestsServiceCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetUserOperationsServiceCommand>();
            Container.BindSignal<GetUserOperationsRequestVO, GetUserOperationsServiceCommand>().To<GetUserOperationsServiceCommandHandler>(x => x.Execute).AsSingle();

            // BadConnectionManager is reused through its static Instance rather than created by
            // the container, and it is bound only if that instance already exists when bindings
            // are installed; otherwise the four server signals below keep their declarations but
            // get no BadConnectionManager handler.
            if (BadConnectionManager.Instance != null) 
			{
                Container.Bind<BadConnectionManager>().FromInstance(BadConnectionManager.Instance).AsSingle();
                Container.BindSignal<Ref<bool>, ServerSignal.ServerAvailableSignal>().To<BadConnectionManager>(x => x.OnServerAvailable).FromInstance(BadConnectionManager.Instance).AsSingle();
                // The failed-request signal carries both the original request and the response
                // callback, so the handler receives enough data to act on that request again.
                Container.BindSignal<GameSparksServerRequest, System.Action<GameSparksServerResponse>,
                        ServerSignal.ServerRequestFailedSignal>().To<BadConnectionManager>(x => x.OnServerRequestFailed).FromInstance(BadConnectionManager.Instance).AsSingle();
                // The slow and done signals carry no data, only the event itself.
                Container.BindSignal<ServerSignal.ServerRequestSlowSignal>().To<BadConnectionManager>(x => x.OnServerRequestSlow).FromInstance(BadConnectionManager.Instance).AsSingle();
                Container.BindSignal<ServerSignal.ServerRequestDone>().To<BadConnectionManager>(x => x.OnServerRequestSucceed).FromInstance(BadConnectionManager.Instance).AsSingle();
            }

            Container.DeclareSignal<TutorialSignal.CloseTutorialPopup>();
            // TutorialManager is the single handler for every tutorial signal bound below, and
            // TutorialPopupManager is instantiated from the tutorialPopup prefab.
            Container.Bind<TutorialPopupManager>().FromComponentInNewPrefab(tutorialPopup).AsSingle();
            Container.Bind<TutorialManager>().FromNew().AsSingle();
            // These three signals call dedicated TutorialManager methods, while the trigger
            // signals that follow all go through OnTutorialSignal.
            Container.BindSignal<TutorialSignal.SeasonAnimEnd>().To<TutorialManager>(x => x.EndTutorial).AsSingle();
            Container.BindSignal<TutorialSignal.ByPassCurrentTutorial>().To<TutorialManager>(x => x.ByPassCurrentTutorial).AsSingle();            
            Container.BindSignal<TutorialSignal.DismissCurrentTutorial>().To<TutorialManager>(x => x.OnTutorialDismiss).AsSingle();
            // Each parameterless signal from here on is routed to OnTutorialSignal with its own
            // TutorialTriggerType, so TutorialManager tells the events apart only by that
            // argument; adding a trigger means declaring the signal in DeclareSignals and adding a
            // line here with its enum value.
            Container.BindSignal<TutorialSignal.EnterMainMenuSignal>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnEnterMainMenu)).AsSingle();
            Container.BindSignal<TutorialSignal.MainMenuReadySignal>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnMainMenuReady)).AsSingle();
            Container.BindSignal<TutorialSignal.EnterCombatSignal>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnEnterCombat)).AsSingle();
            Container.BindSignal<TutorialSignal.CombatIntroOverSignal>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnCombatIntroOver)).AsSingle();
            Container.BindSignal<TutorialSignal.ColonyIntroOverSignal>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnColonyIntroOver)).AsSingle();
            Container.BindSignal<TutorialSignal.OnLeaveColonySignal>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnLeaveColony)).AsSingle();
            Container.BindSignal<TutorialSignal.CombatOverSignal>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnCombatOver)).AsSingle();
            Container.BindSignal<TutorialSignal.CloseHeroPanelSignal>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnHeroPanelClose)).AsSingle();
            Container.BindSignal<TutorialSignal.PlayerLevelUpClose>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnPlayerLevelUpClose)).AsSingle();
            Container.BindSignal<TutorialSignal.OnStructureLevelUpClose>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnStructureLevelUpClose)).AsSingle();
            Container.BindSignal<TutorialSignal.OnHeroTakeDamage>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnHeroTakeDamage)).AsSingle();
            // This trigger listens to a UISignal rather than a TutorialSignal, but it reaches
            // TutorialManager the same way.
            Container.BindSignal<UISignal.OnCreateRewardClose>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnCrateRewardClose)).AsSingle();
            Container.BindSignal<TutorialSignal.OnBattleButtonClick>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnBattleButtonClick)).AsSingle();
            Container.BindSignal<TutorialSignal.OnSwitchToHomeTab>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnSwitchToHomeTab)).AsSingle();
            Container.BindSignal<TutorialSignal.OnValidateTurretConstruction>().To<TutorialManager>(x => x.OnTutorialSignal(TutorialTriggerType.OnValidateTurretConstruction)).AsSingle();

            // These signals carry data, passed as Ref wrappers, to the building destroyed,
            // building attacked and artillery handlers, instead of being mapped to a trigger type.
            Container.BindSignal<Ref<int>, TutorialSignal.DestroyTargetSignal>().To<TutorialManager>(x => x.OnBuidlingDestroyed).AsSingle();
            Container.BindSignal<Ref<int>, TutorialSignal.AttackTargetSignal>().To<TutorialManager>(x => x.OnBuidlingAttacked).AsSingle();
            Container.BindSignal<Ref<float>, Ref<Vector3>, TutorialSignal.ArtilleryAttackSignal>().To<TutorialManager>(x => x.OnArtilleryAttack).AsSingle();

            Container.DeclareSignal<UpdateUserFTUECommand>();
            Container.BindSignal<UpdateUserFTUERequestVO, UpdateUserFTUECommand>().To<UpdateUserFTUECommandHandler>(x => x.Execute).AsSingle();

            // Declared only, with no handler in this installer, so code elsewhere can fire or
            // subscribe to them.
            Container.DeclareSignal<BattleSignal.HeroSwitchedSignal>();
            Container.DeclareSignal<BattleSignal.LoadingOverSignal>();
            Container.DeclareSignal<ShowDestroyedColonyCommand>();

            Container.DeclareSignal<CheatServiceCommand>();

            Container.BindSignal<CheatServiceRequestVO, CheatServiceCommand>().To<CheatServiceCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<SetUserNameServiceCommand>();
            Container.BindSignal<SetUserNameRequestVO, SetUserNameServiceCommand>().To<SetUserNameServiceCommandHandler>(x => x.Execute).AsSingle();

            // NonLazy makes the container create SeasonEndingSoonMessages at startup even if
            // nothing injects it, so it already exists when the game data ready signal below is
            // fired.
            Container.Bind<SeasonEndingSoonMessages>().FromNew().AsSingle().NonLazy();
            Container.BindSignal<ModelSignal.GameDataModelReadySignal>().To<SeasonEndingSoonMessages>(x => x.OnGameDataReady).AsSingle();

            Container.DeclareSignal<LoggerServiceCommand>();
            Container.BindSignal<LoggerServiceRequestVO, LoggerServiceCommand>().To<LoggerServiceCommandHandler>(x => x.Execute).AsSingle();
        }

        /// <summary>
        /// Registers each model as a single shared instance of its own type, plus the signal
        /// handlers that keep models in step with one another.
        /// </summary>
        private void BindModels()
		{
            Container.Bind<GameDataModel>().AsSingle();
            Container.Bind<HeroModel>().AsSingle();

            Container.Bind<AchievementModel>().AsSingle();
            // Reach achievements are checked on demand through this signal, while incremental
            // achievements are checked against the UserActionsCountersVO that the signal carries.
            Container.BindSignal<ModelSignal.UpdateReachAchivement>().To<AchievementModel>((x) => x.ValidateReachAchievements).AsSingle();
            Container.BindSignal<UserActionsCountersVO, ModelSignal.UpdateIncrementalAchievement>().To<AchievementModel>((x) => x.ValidateIncrementalAchievements).AsSingle();

            Container.Bind<ServerModel>().AsSingle();
            // The resources model is generic, and this binding is for ResourcesVO only, so
            // injecting it requires that exact closed type.
            Container.Bind<ResourcesModel<ResourcesVO>>().AsSingle();
            Container.Bind<MothershipModel>().AsSingle();
            Container.Bind<MapModel>().AsSingle();
            // MothershipChangedSignal has two handlers: MapModel refreshes slot levels and
            // AchievementModel rechecks reach achievements, so one mothership change updates both
            // models.
            Container.BindSignal<ModelSignal.MothershipChangedSignal>().To<MapModel>(x => x.UpdateSlotLevels()).AsSingle();
            Container.BindSignal<ModelSignal.MothershipChangedSignal>().To<AchievementModel>(x => x.ValidateReachAchievements()).AsSingle();


            Container.Bind<PlayerModel>().AsSingle();
            Container.Bind<PVEMissionsModel>().AsSingle();
            Container.Bind<BattleModel>().AsSingle();
            Container.Bind<QuestModel>().AsSingle();
            Container.Bind<OperationModel>().AsSingle();
            Container.Bind<ChatModel>().AsSingle();
        }

		/// <summary>
		/// Declares the signals that other code fires or subscribes to; a signal that is fired or
		/// bound without being declared in the container is not found when used.
		/// </summary>
		private void DeclareSignals()
		{
            Container.DeclareSignal<BattleSignal.UpdateHeroInvincibilitySignal>();
            Container.DeclareSignal<BattleSignal.UpdateBuildingInvincibilitySignal>();
            Container.DeclareSignal<BattleSignal.UpdateDefensiveMinionInvincibilitySignal>();
            Container.DeclareSignal<BattleSignal.UpdateOffensiveMinionInvincibilitySignal>();
            Container.DeclareSignal<ModelSignal.UpdateReachAchivement>();
            Container.DeclareSignal<ModelSignal.UpdateIncrementalAchievement>();

            Container.DeclareSignal<BattleSignal.ShowHideBattleUISignal>();
            Container.DeclareSignal<BattleSignal.ShowHideHealthBarSignal>();
            Container.DeclareSignal<BattleSignal.ActivateSkillSignal>();
            Container.DeclareSignal<BattleSignal.ChangeHeroSignal>();
            Container.DeclareSignal<BattleSignal.UpdateAutoPlaySignal>();
            Container.DeclareSignal<BattleSignal.RetreatSignal>();
            Container.DeclareSignal<BattleSignal.UpdateTimerSignal>();

            Container.DeclareSignal<AuthenticateSignal>();

            Container.DeclareSignal<UISignal.DisplayMessageSignal>();
            Container.DeclareSignal<UISignal.DisplayQuestProgressSignal>();
            Container.DeclareSignal<UISignal.QuestsChangedSignal>();
            Container.DeclareSignal<UISignal.ShowNewStandingSignal>();

            Container.DeclareSignal<UISignal.UpdateNotification>();
            Container.DeclareSignal<UISignal.HidePopupSignal>();
            Container.DeclareSignal<UISignal.BackButtonPressed>();
            Container.DeclareSignal<UISignal.BlockScreenSignal>();
            Container.DeclareSignal<UISignal.ChangeHeroTowerSelectedHero>();
            Container.DeclareSignal<UISignal.ShowLeagueInfo>();
            Container.DeclareSignal<UISignal.CheckPopupToOpensignal>();
            Container.DeclareSignal<UISignal.OpenCrateSignal>();
            Container.DeclareSignal<UISignal.SetVIPModeSignal>();
            // The four server signals are declared here regardless of whether BadConnectionManager
            // exists, so firing them stays valid even when no handler is bound.
            Container.DeclareSignal<ServerSignal.ServerAvailableSignal>();
            Container.DeclareSignal<ServerSignal.ServerRequestFailedSignal>();
            Container.DeclareSignal<ServerSignal.ServerRequestSlowSignal>();
            Container.DeclareSignal<ServerSignal.ServerRequestDone>();
            Container.DeclareSignal<UISignal.ShowPopupSignal>();

            Container.DeclareSignal<UISignal.ContextMenuOnClickSignal>();
            Container.DeclareSignal<UISignal.AddPopupContentSignal>();

            // The waiting and received signals for end-of-battle results are separate, so
            // listeners can react both while the result is pending and once it has arrived.
            Container.DeclareSignal<BattleSignal.EndBattleResultReceivedSignal>();
            Container.DeclareSignal<BattleSignal.EndBattleResultWaitingSignal>();

            Container.DeclareSignal<ModelSignal.ServerModelReadySignal>();
            Container.DeclareSignal<ModelSignal.LanguageReadySignal>();
            Container.DeclareSignal<ModelSignal.GameDataModelReadySignal>();
            Container.DeclareSignal<ModelSignal.MapModelChangedSignal>();
            Container.DeclareSignal<ModelSignal.PlayerModelInitializedSignal>();
            Container.DeclareSignal<ModelSignal.MapModelSlotChangedSignal>();
            Container.DeclareSignal<ModelSignal.MapModelSlotDeletedSignal>();
            Container.DeclareSignal<ModelSignal.MapModelSlotCreateSlotSignal>();
            Container.DeclareSignal<ModelSignal.ResourcesModelResourcesUpdatedSignal>();
            Container.DeclareSignal<ModelSignal.DisplayCollectedResourcesSignal>();
            Container.DeclareSignal<ModelSignal.DisplayCollectedHeroTokenSignal>();
            Container.DeclareSignal<ModelSignal.DisplayCollectXpSignal>();
            Container.DeclareSignal<ModelSignal.MothershipChangedSignal>();
            Container.DeclareSignal<ModelSignal.PlayerLevelUpsignal>();
            Container.DeclareSignal<ModelSignal.HeroCardUpdateSignal>();
            Container.DeclareSignal<ModelSignal.ChatMessagesChangedSignal>();
            Container.DeclareSignal<ServerSignal.SeasonEndSignal>();

            Container.DeclareSignal<AssetBundleSignal.AssetBundleReadySignal>();

            Container.DeclareSignal<ServerSignal.ServerMessageSignal>();
            // ServerMessageManager handles incoming server messages, which carry a message type
            // and a data object, and also processes pending messages on a separate signal.
            Container.BindSignal<Ref<ServiceMessageType>, IDataObject, ServerSignal.ServerMessageSignal>().To<ServerMessageManager>(x => x.OnServerMessageReceived).AsSingle();

            Container.DeclareSignal<ServerSignal.ProcessPendingServerMessagesSignal>();
            Container.BindSignal<ServerSignal.ProcessPendingServerMessagesSignal>().To<ServerMessageManager>(x => x.ProcessPendingMessages).AsSingle();

            Container.DeclareSignal<LoadSceneCommand>();
            // LoadSceneCommand carries a plain string that is passed to
            // LoadSceneCommandHandler.Execute.
            Container.BindSignal<string, LoadSceneCommand>().To<LoadSceneCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<AuthenticateCommand>();
            // AuthenticateCommand carries no data, so its handler's Execute takes no request value
            // object.
            Container.BindSignal<AuthenticateCommand>().To<AuthenticateCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowPopupCommand>();
            // ShowPopupCommand carries the popup type in a Ref wrapper, which
            // ShowPopupCommandHandler.Execute receives.
            Container.BindSignal<Ref<PopupType>, ShowPopupCommand>().To<ShowPopupCommandHandler>(x => x.Execute).AsSingle();

            // FindBattleSignal is declared without a handler here, while FindBattleCommand below
            // is routed to FindBattleCommandHandler.
            Container.DeclareSignal<BattleSignal.FindBattleSignal>();
            Container.DeclareSignal<FindBattleCommand>();

            Container.BindSignal<FindBattleRequestVO, FindBattleCommand>().To<FindBattleCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<SyncDataServiceCommand>();
            Container.BindSignal<SyncDataRequestVO, SyncDataServiceCommand>().To<SyncDataServiceCommandHandler>(x => x.Execute).AsSingle();

            // These declarations back the TutorialManager bindings in BindManagers; each trigger
            // signal bound there must also appear in this list.
            Container.DeclareSignal<TutorialSignal.ByPassCurrentTutorial>();
            Container.DeclareSignal<TutorialSignal.EnterMainMenuSignal>();
            Container.DeclareSignal<TutorialSignal.EnterCombatSignal>();
            Container.DeclareSignal<TutorialSignal.CombatIntroOverSignal>();
            Container.DeclareSignal<TutorialSignal.ColonyIntroOverSignal>();
            Container.DeclareSignal<TutorialSignal.DismissCurrentTutorial>();
            Container.DeclareSignal<TutorialSignal.DestroyTargetSignal>();
            Container.DeclareSignal<TutorialSignal.AttackTargetSignal>();
            Container.DeclareSignal<TutorialSignal.ArtilleryAttackSignal>();
            Container.DeclareSignal<TutorialSignal.MainMenuReadySignal>();
            Container.DeclareSignal<TutorialSignal.OnLeaveColonySignal>();
            Container.DeclareSignal<TutorialSignal.CombatOverSignal>();
            Container.DeclareSignal<TutorialSignal.CloseHeroPanelSignal>();
            Container.DeclareSignal<TutorialSignal.SeasonAnimEnd>();
            Container.DeclareSignal<TutorialSignal.PlayerLevelUpClose>();
            Container.DeclareSignal<TutorialSignal.OnHeroTakeDamage>();
            Container.DeclareSignal<UISignal.OnCreateRewardClose>();
            Container.DeclareSignal<TutorialSignal.OnBattleButtonClick>();
            // OnProgressChange and OnTutorialComplete are declared here but have no handler
            // binding in this installer.
            Container.DeclareSignal<TutorialSignal.OnProgressChange>();
            Container.DeclareSignal<TutorialSignal.OnTutorialComplete>();
            Container.DeclareSignal<TutorialSignal.OnValidateTurretConstruction>();
            Container.DeclareSignal<TutorialSignal.OnStructureLevelUpClose>();
            Container.DeclareSignal<TutorialSignal.OnSwitchToHomeTab>();
        }
	}

}
