/*
 * Registers everything the game scene's Zenject container provides: scene objects found in the
 * hierarchy or assigned in the inspector, single and transient services, popup shells and popup
 * contents built from prefabs, list-item factories, memory pools, and the signals that link UI
 * events and commands to their handlers. InstallBindings runs five private install steps and then
 * binds the crate-opening controller. Each step only registers bindings; objects are built when
 * something first resolves them, except those marked NonLazy, which are created at container
 * start. Nearly every prefab comes from resourcesManager.AssetResources, so the injected resources
 * manager has to be present before InstallBindings runs. The inspector-assigned panels, mediators
 * and tooltip are wired as signal handlers with FromInstance, so the existing scene objects
 * receive those calls.
 */
using UnityEngine;
using Zenject;
using System;
using System.Collections.Generic;
using GameSparks.Core;

namespace BriroTia
{
    /// <summary>
    /// Runs as a MonoInstaller, so it is a component on a scene object referenced by the scene
    /// context, and its fields are filled in the inspector and by injection before InstallBindings
    /// is called.
    /// </summary>
    public class GameSceneInstaller : MonoInstaller
    {
        /// <summary>
        /// Starting number of HeroUnlockItem objects the pool in InstallFactories pre-creates. It
        /// is a starting size, not a limit: WithInitialSize lets a Zenject pool grow when every
        /// pooled item is in use.
        /// </summary>
        [SerializeField]
        const int MAX_HERO_UNLOCK_ITEM = 8;
        /// <summary>
        /// Starting size of the DailyRewardListItem pool in InstallFactories, so seven reward rows
        /// exist before the first spawn; the pool adds more if a list needs them.
        /// </summary>
        [SerializeField]
        const int MAX_ITEM_TO_SHOW = 7;

        /// <summary>
        /// Filled by Zenject when the installer itself is injected, which happens before
        /// InstallBindings runs. Almost every prefab bound below is read from its AssetResources
        /// during installation, so the resources manager must already be resolvable at that point.
        /// </summary>
        [Inject]
        public GlobalResourcesManager resourcesManager;
        /// <summary>
        /// Scene HUD mediator assigned in the inspector. It is bound as the GameHudMediator
        /// instance and also used directly as the handler for the tab-selection and HUD-enable
        /// signals.
        /// </summary>
        public GameHudMediator GameHud;
        /// <summary>
        /// The two camera controllers are scene objects. InstallGameScene binds them under
        /// TabCamera ids, and the mothership camera is the one registered as TabCamera.Home, so
        /// consumers must request CameraController with the matching id.
        /// </summary>
        public CameraController mothershipCameraController;
        public CameraController colonyCameraController;
        /// <summary>
        /// Source for the crate-opening controller. InstallBindings instantiates a new copy from it
        /// rather than handing out this object itself.
        /// </summary>
        public OpenCrateController openCrateController;

        /// <summary>
        /// Scene panels assigned in the inspector. Only colonyPanel is also bound as a service.
        /// Every panel is passed with FromInstance to the signal bindings, so the existing scene
        /// object receives OnSelectTab and the other panel callbacks. Zenject does not create a new
        /// panel for them.
        /// </summary>
        [SerializeField]
        private ShopPanel shopPanel;
        [SerializeField]
        private HeroesPanel heroesPanel;
        [SerializeField]
        private MothershipPanel mothershipPanel;
        [SerializeField]
        private HomePanel homePanel;
        [SerializeField]
        private ColonyPanel colonyPanel;
        [SerializeField]
        private SocialPanel socialPanel;
        /// <summary>
        /// Scene mediator passed to four signal bindings in InstallSignals: map ready, tab
        /// switched, new standing and tab selected.
        /// </summary>
        [SerializeField]
        private GameSceneMediator gameSceneMediator;
        /// <summary>
        /// Scene tooltip whose Show method receives the text and position payload of
        /// UISignal.ShowToolTip.
        /// </summary>
        [SerializeField]
        private Tooltip tooltip;
        /// <summary>
        /// Receives SelectTabSignal through HandleTabChange, alongside the other tab listeners.
        /// </summary>
        [SerializeField]
        private BottomPanelController bottomPanelController;

        /// <summary>
        /// Zenject calls this once while building the scene container. Resolution happens only
        /// after installation finishes, so the order of the install steps does not decide what gets
        /// injected. Several bindings to one contract are allowed, and a consumer can take them
        /// together as a list.
        /// </summary>
        public override void InstallBindings()
        {
            InstallGameScene();
            InstallDependencies();
            InstallSignals();
            InstallPopup();
            InstallFactories();

            // Instantiates a copy of the inspector-assigned crate controller and keeps it as the
            // one OpenCrateController for this container. The copy is created the first time
            // something asks for it.
            Container.Bind<OpenCrateController>().FromComponentInNewPrefab(openCrateController).AsSingle();

        }

        //Scene Environement
        private void InstallGameScene()
        {
            // Id bindings: a consumer gets the mothership camera only by injecting
            // CameraController with Id TabCamera.Home, and gets the colony camera with
            // TabCamera.Colony. Both use FromInstance, so the scene objects are handed out as they
            // are.
            Container.Bind<CameraController>().WithId(TabCamera.Home).FromInstance(mothershipCameraController);
            Container.Bind<CameraController>().WithId(TabCamera.Colony).FromInstance(colonyCameraController);

            // No scope is given, so the scene is searched for an existing TextureRenderSystem
            // component on every resolve. The component has to be placed in the scene; it is not
            // created here.
            Container.Bind<TextureRenderSystem>().FromComponentInHierarchy();

            // Creates one ContextMenu from the resources prefab and shares it with every consumer
            // in this container.
            Container.Bind<ContextMenu>().FromComponentInNewPrefab(resourcesManager.AssetResources.contextMenu).AsSingle();

            // Uses the MapView already in the scene and caches it as a single instance.
            Container.Bind<MapView>().FromComponentInHierarchy().AsSingle();

            // Plain class built by the container with new. AsSingle keeps one instance for all
            // consumers.
            Container.Bind<GemsCalculator>().FromNew().AsSingle();
            // NonLazy makes Zenject build the VisualEffectManager when the container starts, even
            // if nothing injects it. Whatever its constructor and injected members set up
            // therefore runs at scene load.
            Container.Bind<VisualEffectManager>().FromNew().AsSingle().NonLazy();
            // Exposes the inspector-assigned HUD mediator; nothing new is created.
            Container.Bind<GameHudMediator>().FromInstance(GameHud);

            // Transient: each class that injects PatrolMinionManager gets its own new instance, so
            // no state is shared between them.
            Container.Bind<PatrolMinionManager>().AsTransient();

            // One StatsBuilder, built with new on first request and shared afterwards.
            Container.Bind<StatsBuilder>().FromNew().AsSingle();

            // The scene's QuestButtonComponent is bound three ways: by its own type, as
            // IInitializable and as IDisposable. The last two make Zenject call its Initialize
            // after the container is built and its Dispose when the scene context is torn down.
            // Each of the three bindings searches the hierarchy on its own.
            Container.Bind<QuestButtonComponent>().FromComponentInHierarchy();
            Container.Bind<IInitializable>().To<QuestButtonComponent>().FromComponentInHierarchy();
            Container.Bind<IDisposable>().To<QuestButtonComponent>().FromComponentInHierarchy();


            // Same pattern as the quest button, but with the inspector-assigned colonyPanel.
            // Registering it as IInitializable and IDisposable is what hooks the panel into
            // Zenject's Initialize and Dispose calls.
            Container.Bind<ColonyPanel>().FromInstance(colonyPanel);
            Container.Bind<IInitializable>().To<ColonyPanel>().FromInstance(colonyPanel);
            Container.Bind<IDisposable>().To<ColonyPanel>().FromInstance(colonyPanel);
        }

        //Dependencies
        private void InstallDependencies()
        {
            // One shared ProjectileInstancier for the container. The method also sets up two
            // NonLazy memory pools from resource prefabs. The first holds five artillery zone
            // indicators parented under a GameObject named PoolArtilleryProjectileZoneIndicator.
            // The second holds thirty PVEMissionItem objects with no named group. NonLazy creates
            // those objects at scene start. Both sizes are starting counts, and each pool grows if
            // more items are spawned than released.
            Container.Bind<ProjectileInstancier>().AsSingle();


            // Transient, unlike ProjectileInstancier: every consumer gets a separate
            // RicochetProjectileInstancier.
            Container.Bind<RicochetProjectileInstancier>().AsTransient();

            //Artillery Area of attack Pool
            Container.BindMemoryPool<ArtilleryProjectileZoneIndicator, ArtilleryProjectileZoneIndicator.Pool>().WithInitialSize(5)
            .FromComponentInNewPrefab(resourcesManager.AssetResources.artilleryProjectileZoneIndicator).UnderTransformGroup("PoolArtilleryProjectileZoneIndicator").NonLazy();

            //PVE Mission Item Pool
            Container.BindMemoryPool<PVEMissionItem, PVEMissionItem.Pool>().WithInitialSize(30)
            .FromComponentInNewPrefab(resourcesManager.AssetResources.PVEMissionItem).NonLazy();
 
        }


        /// <summary>
        /// Declares the signals used in the game scene and binds each one to its handler. Command
        /// signals have a handler class built by the container through To&lt;Handler&gt;(x =&gt;
        /// x.Execute).AsSingle(). UI and model signals go with FromInstance to inspector-assigned
        /// scene objects. The generic arguments before the signal type are the payload types in
        /// order, and the handler method must take exactly those. Changing a payload therefore
        /// means changing the signal, every BindSignal for it and each handler method together.
        /// </summary>
        private void InstallSignals()
        {
            //Server push
            Container.BindSignal<Ref<bool>, ServerSignal.SeasonEndSignal>().To<SeasonEndSignalHandler>(x => x.Execute).AsSingle();

            //UI hookups
            Container.DeclareSignal<UISignal.SelectTabSignal>();
            // SwitchTabSignal carries a Ref<bool>; the listener bound for it in this method is
            // GameSceneMediator.OnTabSwitched.
            Container.DeclareSignal<UISignal.SwitchTabSignal>();
            Container.DeclareSignal<UISignal.ShowShopSignal>();
            // ShowToolTip carries a string and a Ref<Vector3>, which are routed to Tooltip.Show in
            // that order.
            Container.DeclareSignal<UISignal.ShowToolTip>();
            Container.DeclareSignal<UISignal.SetRoomCameraAnchorSignal>();
            Container.DeclareSignal<UISignal.UpdateSpeedUpSignal>();

            //League
            Container.DeclareSignal<GetLeagueDetailsCommand>();
            // AsSingle on a command handler means the container creates one handler object for
            // that command and reuses it for every fire. Fields set during one Execute are
            // therefore still there on the next call.
            Container.BindSignal<GetLeagueDetailsRequestVO, GetLeagueDetailsCommand>().To<GetLeagueDetailsCommandHandler>(x => x.Execute).AsSingle();

            //Upgrade Mothership structure
            Container.DeclareSignal<UpgradeMothershipStructureCommand>();
            Container.BindSignal<UpgradeMothershipStructureRequestVO, UpgradeMothershipStructureCommand>().To<UpgradeMothershipStructureCommandHandler>(x => x.Execute).AsSingle();

            //Speed Up Crate opening
            Container.DeclareSignal<SpeedUpCrateOpeningCommand>();
            Container.BindSignal<SpeedUpCrateOpeningRequestVO, SpeedUpCrateOpeningCommand>().To<SpeedUpCrateOpeningCommandHandler>(x => x.Execute).AsSingle();


            //Claim Upgrade Mothership structure
            Container.DeclareSignal<ClaimMothershipStructureUpgradeCommand>();
            Container.BindSignal<ClaimMothershipUpgradeServiceRequestVO, ClaimMothershipStructureUpgradeCommand>().To<ClaimMothershipStructureUpgradeCommandHandler>(x => x.Execute).AsSingle();



            Container.DeclareSignal<ShowLevelUpStructureFullScreenCommand>();
            // The Ref<int> is the only payload; firing the signal with a value passes it straight
            // to the handler's Execute.
            Container.BindSignal<Ref<int>, ShowLevelUpStructureFullScreenCommand>().To<ShowLevelUpStructureFullScreenCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowSelectBattleFullScreenCommand>();
            // A command with no payload type: firing the signal calls Execute with no arguments.
            // Every binding below that lists only the command type works the same way.
            Container.BindSignal<ShowSelectBattleFullScreenCommand>().To<ShowSelectBattleFullScreenCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowPlanetListFullScreenCommand>();
            Container.BindSignal<ShowPlanetListFullScreenCommand>().To<ShowPlanetListFullScreenCommandHandler>(x => x.Execute).AsSingle();


            //Map
            Container.DeclareSignal<MapSignal.TombestoneUpdateSignal>();
            Container.DeclareSignal<MapSignal.FindNearestUnitSignal>();
            Container.DeclareSignal<MapSignal.SendNearestUnitSignal>();

            Container.DeclareSignal<AddBuildingCommand>();
            // Adding, moving and removing a building each have their own command, request VO type
            // and single handler. Firing one of these signals never runs the others' handlers.
            Container.BindSignal<AddBuildingRequestVO, AddBuildingCommand>().To<AddBuildingCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<MoveBuildingCommand>();
            Container.BindSignal<MoveBuildingRequestVO, MoveBuildingCommand>().To<MoveBuildingCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<RemoveBuildingCommand>();
            Container.BindSignal<RemoveBuildingRequestVO, RemoveBuildingCommand>().To<RemoveBuildingCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<MapSignal.BuildingSlotSelectedSignal>();
            Container.DeclareSignal<MapSignal.ConstructBuildingSignal>();
            Container.DeclareSignal<MapSignal.SpawnDefensiveUnitSignal>();
            Container.DeclareSignal<MapSignal.MapReadySignal>();
            Container.DeclareSignal<BattleSignal.SpawnDefensiveHeroSignal>();

            //Colony ground & resource ui
            Container.DeclareSignal<UISignal.SetHUDEnabledSignal>();
            Container.DeclareSignal<UISignal.DisplayLeagueInfosSignal>();
            Container.DeclareSignal<UISignal.ColonyDestroyedSignal>();
            // Bound like the other no-payload commands: firing it calls Execute on one
            // container-built handler.
            Container.BindSignal<ShowDestroyedColonyCommand>().To<ShowDestroyedColonyCommandHandler>(x => x.Execute).AsSingle();

            // From here on, the handlers are existing scene objects passed with FromInstance. The
            // call goes to the inspector-assigned component, not to a container-built instance.
            Container.BindSignal<MapSignal.MapReadySignal>().To<GameSceneMediator>(x => x.OnMapReady).FromInstance(gameSceneMediator);
            Container.BindSignal<Ref<bool>, UISignal.SwitchTabSignal>().To<GameSceneMediator>(x => x.OnTabSwitched).FromInstance(gameSceneMediator);
            Container.BindSignal<UISignal.ShowNewStandingSignal>().To<GameSceneMediator>(x => x.OnShowNewStanding).FromInstance(gameSceneMediator);
            // SelectTabSignal fans out to nine listeners in this block: the scene mediator, the
            // HUD, the shop, heroes, home, mothership, colony and social panels, and the bottom
            // panel controller. One fire with a Ref<TabName> reaches all of them, and a new
            // tab-aware panel needs its own line like these.
            Container.BindSignal<Ref<TabName>, UISignal.SelectTabSignal>().To<GameSceneMediator>(x => x.OnSelectTab).FromInstance(gameSceneMediator);
            Container.BindSignal<Ref<TabName>, UISignal.SelectTabSignal>().To<GameHudMediator>(x => x.OnTabSelected).FromInstance(GameHud);
            Container.BindSignal<Ref<TabName>, UISignal.SelectTabSignal>().To<ShopPanel>(x => x.OnSelectTab).FromInstance(shopPanel);
            Container.BindSignal<Ref<TabName>, UISignal.SelectTabSignal>().To<HeroesPanel>(x => x.OnSelectTab).FromInstance(heroesPanel);
            Container.BindSignal<Ref<TabName>, UISignal.SelectTabSignal>().To<HomePanel>(x => x.OnSelectTab).FromInstance(homePanel);
            Container.BindSignal<Ref<TabName>, UISignal.SelectTabSignal>().To<MothershipPanel>(x => x.OnSelectTab).FromInstance(mothershipPanel);
            Container.BindSignal<Ref<TabName>, UISignal.SelectTabSignal>().To<ColonyPanel>(x => x.OnSelectTab).FromInstance(colonyPanel);
            Container.BindSignal<Ref<TabName>, UISignal.SelectTabSignal>().To<SocialPanel>(x => x.OnSelectTab).FromInstance(socialPanel);
            // Chat model changes call the social panel's Refresh directly; the signal has no
            // payload.
            Container.BindSignal<ModelSignal.ChatMessagesChangedSignal>().To<SocialPanel>(x => x.Refresh).FromInstance(socialPanel);
            Container.BindSignal<Ref<TabName>, UISignal.SelectTabSignal>().To<BottomPanelController>(x => x.HandleTabChange).FromInstance(bottomPanelController);



            // MothershipChangedSignal has no payload, so OnMothershipChanged is called with no
            // arguments.
            Container.BindSignal<ModelSignal.MothershipChangedSignal>().To<MothershipPanel>(x => x.OnMothershipChanged).FromInstance(mothershipPanel);
            // The Ref<bool> payload of SetHUDEnabledSignal is passed to
            // GameHudMediator.OnSetHUDEnabled.
            Container.BindSignal<Ref<bool>, UISignal.SetHUDEnabledSignal>().To<GameHudMediator>(x => x.OnSetHUDEnabled).FromInstance(GameHud);
            Container.BindSignal<string, Ref<Vector3>, UISignal.ShowToolTip>().To<Tooltip>(x => x.Show).FromInstance(tooltip);
            // ShowShopSignal passes its Ref<bool> to ShopPanel.OnShowShop.
            Container.BindSignal<Ref<bool>, UISignal.ShowShopSignal>().To<ShopPanel>(x => x.OnShowShop).FromInstance(shopPanel);
            // Two payloads, Ref<bool> then Ref<int>, reach MothershipPanel.OnSetRoomCameraAnchor
            // in that order.
            Container.BindSignal<Ref<bool>, Ref<int>, UISignal.SetRoomCameraAnchorSignal>().To<MothershipPanel>(x => x.OnSetRoomCameraAnchor).FromInstance(mothershipPanel);


            Container.DeclareSignal<PlayEndSeasonSequenceCommand>();
            Container.BindSignal<PlayEndSeasonSequenceCommand>().To<PlayEndSeasonSequenceCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowDailyRewardPanelCommand>();
            Container.BindSignal<ShowDailyRewardPanelCommand>().To<ShowDailyRewardPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowBuildingListPopupCommand>();
            Container.BindSignal<ShowBuildingListPopupCommand>().To<ShowBuildingListPopupCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowPlayerRenameCommand>();
            Container.BindSignal<ShowPlayerRenameCommand>().To<ShowPlayerRenameCommandHandler>(x => x.Execute).AsSingle();

            // HomePanel plays the hero-token collect and receives a Ref<Vector3> position with it.
            Container.BindSignal<Ref<Vector3>, ModelSignal.DisplayCollectedHeroTokenSignal>().To<HomePanel>(x => x.TriggerHeroTokenCollect).FromInstance(homePanel);
            // UISignal.OpenCrateSignal and ShowOpenCrateFullScreenCommand take the same three
            // payloads: a crate-opening list and two Ref<bool> flags. They go to different
            // handlers, HomePanel.OpenCrate here and the fullscreen command handler further down.
            Container.BindSignal<IList<CrateOpeningVO>, Ref<bool>, Ref<bool>, UISignal.OpenCrateSignal>().To<HomePanel>(x => x.OpenCrate).FromInstance(homePanel);

            Container.DeclareSignal<ShowMothershipStuctureInfoPanelContentCommand>();
            // The three mothership info commands share the MothershipStructureLevelVO payload
            // type. Each has its own handler here and its own content prefab in InstallPopup.
            Container.BindSignal<MothershipStructureLevelVO, ShowMothershipStuctureInfoPanelContentCommand>().To<ShowMothershipStuctureInfoPanelContentCommandHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<ShowMothershipCategoryStuctureInfoPanelContentCommand>();
            Container.BindSignal<MothershipStructureLevelVO, ShowMothershipCategoryStuctureInfoPanelContentCommand>().To<ShowMothershipCategoryStuctureInfoPanelContentCommandHandler>(x => x.Execute).AsSingle();
            Container.DeclareSignal<ShowMothershipSubStuctureInfoPanelContentCommand>();
            Container.BindSignal<MothershipStructureLevelVO, ShowMothershipSubStuctureInfoPanelContentCommand>().To<ShowMothershipSubStuctureInfoPanelContentCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowHeroInfoCommand>();
            // ShowHeroInfoCommand takes a UserHeroVO, while ShowHeroUnlockedFullscreenCommand
            // further down takes a HeroVO; these bindings expect different hero VO types.
            Container.BindSignal<UserHeroVO, ShowHeroInfoCommand>().To<ShowHeroInfoCommandHandler>(x => x.Execute).AsSingle();


            Container.DeclareSignal<ShowColonyBuildingInfoPanelContentCommand>();
            Container.BindSignal<BuildingVO, ShowColonyBuildingInfoPanelContentCommand>().To<ShowColonyBuildingInfoPanelContentCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowDestroyBuildingSmallContentCommand>();
            // The destroy-building and assign-hero commands both take a BuildingSlot, the
            // component produced by BuildingSlot.Factory, rather than a request VO.
            Container.BindSignal<BuildingSlot, ShowDestroyBuildingSmallContentCommand>().To<ShowDestroyBuildingSmallContentCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowTestYourDefensesSmallContentCommand>();
            Container.BindSignal<ShowTestYourDefensesSmallContentCommand>().To<ShowTestYourDefensesSmallContentCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowSpeedUpStructureSmallContentCommand>();
            // Two Ref<int> payloads; their order in the generic list is the order in which Execute
            // receives them.
            Container.BindSignal<Ref<int>, Ref<int>, ShowSpeedUpStructureSmallContentCommand>().To<ShowSpeedUpStructureSmallContentCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowConvertResourcesSmallCommand>();
            // The two Action payloads are callbacks handed to the handler along with the
            // ResourcesVO. The handler decides when or whether each one runs.
            Container.BindSignal<ResourcesVO, Action, Action, ShowConvertResourcesSmallCommand>().To<ShowConvertResourcesSmallCommandHandler>(x => x.Execute).AsSingle();


            Container.DeclareSignal<ShowVictoryCapReachedSmallCommand>();
            Container.BindSignal<Action, ShowVictoryCapReachedSmallCommand>().To<ShowVictoryCapReachedSmallCommandHandler>(x => x.Execute).AsSingle();


            Container.DeclareSignal<ShowShieldWarningSmallCommand>();
            Container.BindSignal<Action, Ref<int>, ShowShieldWarningSmallCommand>().To<ShowShieldWarningSmallCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowRateAppCommand>();
            Container.BindSignal<ShowRateAppCommand>().To<ShowRateAppCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowWorkerBusySmallCommand>();
            // Action callbacks also appear in the victory-cap, shield-warning and no-crate-warning
            // commands. The firing code supplies them, and they reach Execute in the order the
            // generic list gives.
            Container.BindSignal<Ref<int>, ResourcesVO, Action, Action, ShowWorkerBusySmallCommand>().To<ShowWorkerBusySmallCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowPurchaseHCSmallCommand>();
            Container.BindSignal<ResourcesVO, ShowPurchaseHCSmallCommand>().To<ShowPurchaseHCSmallCommandHandler>(x => x.Execute).AsSingle();


            Container.DeclareSignal<AssignHeroToDefenseCommand>();
            // Hero commands each carry their own service request VO, and defense and deck
            // assignment use different request types.
            Container.BindSignal<AssignHeroToDefenseRequestVO, AssignHeroToDefenseCommand>().To<AssignHeroToDefenseCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<AssignHeroToDeckCommand>();
            Container.BindSignal<AssignHeroToDeckServiceRequestVO, AssignHeroToDeckCommand>().To<AssignHeroToDeckCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<MarkHeroAsSeenCommand>();
            Container.BindSignal<MarkHeroAsSeenServiceRequestVO, MarkHeroAsSeenCommand>().To<MarkHeroAsSeenCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowCrateInfoPopupCommand>();
            // Three payloads: the crate, a Ref<int> and a Ref<CrateInfoMode>, received in that
            // order.
            Container.BindSignal<CrateVO, Ref<int>, Ref<CrateInfoMode>, ShowCrateInfoPopupCommand>().To<ShowCrateInfoPopupCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<PurchaseCrateCommand>();
            Container.BindSignal<PurchaseCrateServiceRequestVO, PurchaseCrateCommand>().To<PurchaseCrateCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<OpenRewardCommand>();
            Container.BindSignal<OpenRewardServiceRequestVO, OpenRewardCommand>().To<OpenRewardCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowOpenCrateFullScreenCommand>();
            Container.BindSignal<IList<CrateOpeningVO>, Ref<bool>, Ref<bool>, ShowOpenCrateFullScreenCommand>().To<ShowOpenCrateFullScreenCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetShopOfferCommand>();
            Container.BindSignal<GetShopOfferServiceRequestVO, GetShopOfferCommand>().To<GetShopOfferCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<CollectTombstonesCommand>();
            Container.BindSignal<CollectTombstonesRequestVO, CollectTombstonesCommand>().To<CollectTombstonesCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<LevelUpHeroCommand>();
            Container.BindSignal<LevelUpHeroServiceRequestVO, LevelUpHeroCommand>().To<LevelUpHeroCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowLevelUpHeroFullScreenCommand>();
            Container.BindSignal<Ref<int>, ShowLevelUpHeroFullScreenCommand>().To<ShowLevelUpHeroFullScreenCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowLevelUpPlayerFullScreenCommand>();
            Container.BindSignal<ShowLevelUpPlayerFullScreenCommand>().To<ShowLevelUpPlayerFullScreenCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<LoadBattleSceneCommand>();
            Container.BindSignal<Ref<bool>, LoadBattleSceneCommand>().To<LoadBattleSceneCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<WatchLandingCommand>();
            Container.BindSignal<WatchLandingRequestVO, WatchLandingCommand>().To<WatchLandingCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetLeaderboardCommand>();
            // GetLeaderboard, GetLastWeekLeaderboard and GetNewStandings all take a
            // LeaderboardRequestVO. They are separate signals with separate handlers, so firing
            // one never triggers the others.
            Container.BindSignal<LeaderboardRequestVO, GetLeaderboardCommand>().To<GetLeaderboardCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetLastWeekLeaderboardCommand>();
            Container.BindSignal<LeaderboardRequestVO, GetLastWeekLeaderboardCommand>().To<GetLastWeekLeaderboardCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowLeaderboardPanelCommand>();
            Container.BindSignal<ShowLeaderboardPanelCommand>().To<ShowLeaderboardPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowLastWeekLeaderboardPanelCommand>();
            Container.BindSignal<ShowLastWeekLeaderboardPanelCommand>().To<ShowLastWeekLeaderboardPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<RefreshLeaderboardPanelCommand>();
            // Refreshing the current leaderboard passes the entries plus a Ref<int>; the last-week
            // refresh passes only the entries.
            Container.BindSignal<IList<LeaderboardEntryVO>, Ref<int>, RefreshLeaderboardPanelCommand>().To<RefreshLeaderboardPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<RefreshLastWeekLeaderboardCommand>();
            Container.BindSignal<IList<LeaderboardEntryVO>, RefreshLastWeekLeaderboardCommand>().To<RefreshLastWeekLeaderboardCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowSeasonEndPopupCommand>();
            // Takes a Ref<bool>, the same payload type as the server SeasonEndSignal bound at the
            // top of this method.
            Container.BindSignal<Ref<bool>, ShowSeasonEndPopupCommand>().To<ShowSeasonEndPopupCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowNoCrateRewardWarningPopupCommand>();
            Container.BindSignal<Action, Action, ShowNoCrateRewardWarningPopupCommand>().To<ShowNoCrateRewardWarningPopupCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetAdsRewardCommand>();
            Container.BindSignal<GetAdsRewardRequestVO, GetAdsRewardCommand>().To<GetAdsRewardCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetBonusCrateCommand>();
            Container.BindSignal<GetBonusCrateRequestVO, GetBonusCrateCommand>().To<GetBonusCrateCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<SendChatMessageServiceCommand>();
            Container.BindSignal<SendChatMessageServiceRequestVO, SendChatMessageServiceCommand>().To<SendChatMessageServiceCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<DeleteChatMessageServiceCommand>();
            Container.BindSignal<DeleteChatMessageServiceRequestVO, DeleteChatMessageServiceCommand>().To<DeleteChatMessageServiceCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<LikeChatMessageServiceCommand>();
            Container.BindSignal<LikeChatMessageServiceRequestVO, LikeChatMessageServiceCommand>().To<LikeChatMessageServiceCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ClaimEndSeasonRewardCommand>();
            // In the end-of-season group, the reward claim takes a request VO, the small
            // season-end content takes nothing, and new standings arrive as a
            // LeaderboardResponseVO.
            Container.BindSignal<ClaimEndSeasonRewardRequestVO, ClaimEndSeasonRewardCommand>().To<ClaimEndSeasonRewardCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowSeasonEndSmallContentCommand>();
            Container.BindSignal<ShowSeasonEndSmallContentCommand>().To<ShowSeasonEndSmallContentCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetNewStandingsCommand>();
            Container.BindSignal<LeaderboardRequestVO, GetNewStandingsCommand>().To<GetNewStandingsCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowNewStandingsSmallContentCommand>();
            Container.BindSignal<LeaderboardResponseVO, ShowNewStandingsSmallContentCommand>().To<ShowNewStandingsSmallContentCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetBattleReportCommand>();
            Container.BindSignal<GetBattleReportRequestVO, GetBattleReportCommand>().To<GetBattleReportCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowBattleReportsPanelCommand>();
            // Battle reports arrive as a list of BattleReportVO and are passed whole to the
            // handler.
            Container.BindSignal<IList<BattleReportVO>, ShowBattleReportsPanelCommand>().To<ShowBattleReportsPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowRewardsInboxPanelCommand>();
            Container.BindSignal<ShowRewardsInboxPanelCommand>().To<ShowRewardsInboxPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowAssignHeroPanelCommand>();
            Container.BindSignal<BuildingSlot, ShowAssignHeroPanelCommand>().To<ShowAssignHeroPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowHeroUnlockedFullscreenCommand>();
            Container.BindSignal<HeroVO, ShowHeroUnlockedFullscreenCommand>().To<ShowHeroUnlockedFullscreenCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowPVEMissionPanelCommand>();
            // Two payloads, the mission and then the operation.
            Container.BindSignal<PVEMissionVO, OperationVO, ShowPVEMissionPanelCommand>().To<ShowPVEMissionPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowQuestsPanelCommand>();
            Container.BindSignal<ShowQuestsPanelCommand>().To<ShowQuestsPanelCommandCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowSubscriptionPanelCommand>();
            Container.BindSignal<ShowSubscriptionPanelCommand>().To<ShowSubscriptionPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowFirstTimeOfferPanelCommand>();
            Container.BindSignal<ShowFirstTimeOfferPanelCommand>().To<ShowFirstTimeOfferPanelCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowVIPSmallContentCommand>();
            Container.BindSignal<ShowVIPSmallContentCommand>().To<ShowVIPSmallContentCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ClaimQuestRewardCommand>();
            // Quest, crown-chest, quest-crate and daily-reward claims each use their own request
            // VO and one handler. A new command follows the same DeclareSignal plus BindSignal
            // pair.
            Container.BindSignal<ClaimQuestRewardServiceRequestVO, ClaimQuestRewardCommand>().To<ClaimQuestRewardCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<DiscardQuestCommand>();
            Container.BindSignal<DiscardQuestServiceRequestVO, DiscardQuestCommand>().To<DiscardQuestCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ClaimCrownChestCommand>();
            Container.BindSignal<ClaimCrownChestServiceRequestVO, ClaimCrownChestCommand>().To<ClaimCrownChestCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ClaimQuestCrateCommand>();
            Container.BindSignal<ClaimQuestCrateServiceRequestVO, ClaimQuestCrateCommand>().To<ClaimQuestCrateCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ClaimDailyRewardCommand>();
            Container.BindSignal<ClaimDailyRewardRequestVO, ClaimDailyRewardCommand>().To<ClaimDailyRewardCommandHandler>(x => x.Execute).AsSingle();
        }

        /// <summary>
        /// Binds the popup system: the scene's PopupManager, the four popup shells built from
        /// prefabs, and each popup content prefab. Almost every content is bound twice, by its own
        /// type and again as IPopupContent. A new content needs both lines, or only one of the two
        /// ways of resolving it works.
        /// </summary>
        private void InstallPopup()
        {
            // PopupManager must already be in the scene; it is found in the hierarchy and cached.
            Container.Bind<PopupManager>().FromComponentInHierarchy().AsSingle();

            //Prefabs to be instanciated by Pop Factory, but also available in the current Game Scene Container
            Container.Bind<IPopup>().To<SmallPopup>().FromComponentInNewPrefab(resourcesManager.AssetResources.smallPopupPrefab).AsSingle();
            // Four IPopup bindings point to different shell prefabs. Because they share one
            // contract, a consumer should inject them as a list; a request for a single IPopup
            // matches four bindings.
            Container.Bind<IPopup>().To<PanelPopup>().FromComponentInNewPrefab(resourcesManager.AssetResources.panelPopupPrefab).AsSingle();
            Container.Bind<IPopup>().To<FullScreenPopup>().FromComponentInNewPrefab(resourcesManager.AssetResources.fullScreenPopupPrefab).AsSingle();
            Container.Bind<IPopup>().To<SpecialPopup>().FromComponentInNewPrefab(resourcesManager.AssetResources.specialPopupPrefab).AsSingle();




            // Bindings by concrete type: each content is one instance, created from its prefab the
            // first time it is resolved.
            Container.Bind<MothershipStuctureInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.mothershipStuctureInfoPanelContent).AsSingle();
            Container.Bind<MothershipCategoryStuctureInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.mothershipCategoryStuctureInfoPanelContent).AsSingle();
            Container.Bind<MothershipSubStuctureInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.mothershipSubStuctureInfoPanelContent).AsSingle();

            Container.Bind<ColonyBuildingInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.colonyBuildingInfoPanelContent).AsSingle();
            Container.Bind<DestroyBuildingSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.destroyBuildingSmallContent).AsSingle();
            Container.Bind<TestYourDefensesSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.testYourDefensesSmallContent).AsSingle();
            Container.Bind<SpeedUpStructureSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.speedUpStructureSmallContent).AsSingle();
            Container.Bind<WorkerBusySmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.workerBusySmallContent).AsSingle();
            Container.Bind<ConvertResourcesSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.convertResourcesSmallContent).AsSingle();
            Container.Bind<NewStandingsSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.newStandingsSmallContent).AsSingle();
            Container.Bind<SeasonEndSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.seasonEndSmallContent).AsSingle();


            Container.Bind<PurchaseHCSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.purchaseHCSmallContent).AsSingle();
            Container.Bind<CrateInfosSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.crateInfosSmallContent).AsSingle();

            Container.Bind<DailyRewardsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.dailyRewardsPanelContent).AsSingle();


            Container.Bind<NoCrateRewardWarningSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.noCrateRewardWarningSmallContent).AsSingle();

            Container.Bind<ShieldWarningSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.shieldWarningSmallContent).AsSingle();

            Container.Bind<VictoryCapReachedSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.victoryCapReachedSmallContent).AsSingle();

            Container.Bind<HeroInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.heroInfoPanelContent).AsSingle();
            Container.Bind<LeaderboardPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.leaderboardPanelContent).AsSingle();
            Container.Bind<LastWeekLeaderboardPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.lastWeekLeaderboardPanelContent).AsSingle();
            Container.Bind<SettingsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.settingsPanelContent).AsSingle();
            Container.Bind<RewardsInboxPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.rewardsInboxPanelContent).AsSingle();
            Container.Bind<QuestsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.questsPanelContent).AsSingle();
            Container.Bind<FirstTimeOfferPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.firstTimeOfferPanelContent).AsSingle();
            Container.Bind<VIPSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.vipSmallContent).AsSingle();
            Container.Bind<SubscriptionPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.subscriptionPanelContent).AsSingle();
            Container.Bind<CreditsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.creditsPanelContent).AsSingle();
            Container.Bind<BattleReportsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.battleReportsPanelContent).AsSingle();
            Container.Bind<AssignHeroPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.assignHeroPanelContent).AsSingle();
            Container.Bind<PVEMissionPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.PVEMissionPanelContent).AsSingle();
            // Prefab field names do not always follow the bound type.
            // LevelUpPlayerFullscreenContent comes from levelUpFullscreenContent, and
            // BuildingListFullScreenContent comes from buildingListPanelContent. Check the field,
            // not the type name, when swapping a prefab.
            Container.Bind<LevelUpPlayerFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.levelUpFullscreenContent).AsSingle();
            Container.Bind<OpenCrateFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.openCrateFullscreenContent).AsSingle();
            Container.Bind<LevelUpHeroFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.levelUpHeroFullscreenContent).AsSingle();
            Container.Bind<LevelUpStructureFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.levelUpStructureFullscreenContent).AsSingle();
            Container.Bind<BuildingListFullScreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.buildingListPanelContent).AsSingle();
            Container.Bind<SelectBattleFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.selectBattleFullscreenContent).AsSingle();
            Container.Bind<PlanetListFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.planetListFullscreenContent).AsSingle();
            Container.Bind<PlayerRenameFullScreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.playerRenameFullscreenContent).AsSingle();
            Container.Bind<HeroUnlockFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.heroUnlockFullscreenContent).AsSingle();

            // rateAppSmallContent is passed through .gameObject, because that asset field holds a
            // component rather than a GameObject.
            Container.Bind<RateAppSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.rateAppSmallContent.gameObject).AsSingle();


            // This group repeats the contents above under one contract, so a consumer can inject
            // all of them as a list of IPopupContent. Keep it in step with the bindings by
            // concrete type.
            Container.Bind<IPopupContent>().To<RateAppSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.rateAppSmallContent.gameObject).AsSingle();
            Container.Bind<IPopupContent>().To<MothershipStuctureInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.mothershipStuctureInfoPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<MothershipCategoryStuctureInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.mothershipCategoryStuctureInfoPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<MothershipSubStuctureInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.mothershipSubStuctureInfoPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<ColonyBuildingInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.colonyBuildingInfoPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<DestroyBuildingSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.destroyBuildingSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<TestYourDefensesSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.testYourDefensesSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<SpeedUpStructureSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.speedUpStructureSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<WorkerBusySmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.workerBusySmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<ConvertResourcesSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.convertResourcesSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<PurchaseHCSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.purchaseHCSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<CrateInfosSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.crateInfosSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<DailyRewardsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.dailyRewardsPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<NoCrateRewardWarningSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.noCrateRewardWarningSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<ShieldWarningSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.shieldWarningSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<VictoryCapReachedSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.victoryCapReachedSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<NewStandingsSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.newStandingsSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<SeasonEndSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.seasonEndSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<HeroInfoPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.heroInfoPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<LeaderboardPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.leaderboardPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<LastWeekLeaderboardPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.lastWeekLeaderboardPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<SettingsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.settingsPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<RewardsInboxPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.rewardsInboxPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<QuestsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.questsPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<FirstTimeOfferPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.firstTimeOfferPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<VIPSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.vipSmallContent).AsSingle();
            Container.Bind<IPopupContent>().To<SubscriptionPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.subscriptionPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<CreditsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.creditsPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<BattleReportsPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.battleReportsPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<AssignHeroPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.assignHeroPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<PVEMissionPanelContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.PVEMissionPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<LevelUpPlayerFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.levelUpFullscreenContent).AsSingle();
            Container.Bind<IPopupContent>().To<OpenCrateFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.openCrateFullscreenContent).AsSingle();
            Container.Bind<IPopupContent>().To<LevelUpHeroFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.levelUpHeroFullscreenContent).AsSingle();
            Container.Bind<IPopupContent>().To<LevelUpStructureFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.levelUpStructureFullscreenContent).AsSingle();
            Container.Bind<IPopupContent>().To<BuildingListFullScreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.buildingListPanelContent).AsSingle();
            Container.Bind<IPopupContent>().To<SelectBattleFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.selectBattleFullscreenContent).AsSingle();
            Container.Bind<IPopupContent>().To<PlanetListFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.planetListFullscreenContent).AsSingle();
            Container.Bind<IPopupContent>().To<PlayerRenameFullScreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.playerRenameFullscreenContent).AsSingle();
            Container.Bind<IPopupContent>().To<HeroUnlockFullscreenContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.heroUnlockFullscreenContent).AsSingle();
            // StartSeasonSmallContent appears only here. It can be reached through IPopupContent
            // but not by injecting its own type.
            Container.Bind<IPopupContent>().To<StartSeasonSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.startSeasonSmallContent).AsSingle();
        }

        /// <summary>
        /// Registers factories for list items and map pieces, plus three pools. Each BindFactory
        /// pairs a product type with its nested Factory class. A consumer injects that Factory, and
        /// every Create call instantiates a new copy of the prefab with its dependencies injected.
        /// </summary>
        private void InstallFactories()
        {
            Container.BindFactory<BuildingStatsItem, BuildingStatsItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.buildingStatsGridListItem);
            Container.BindFactory<CrateToolTypeItem, CrateToolTypeItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.crateToolTypeItem);
            Container.BindFactory<BuildingListItem, BuildingListItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.buildingListItem.gameObject);
            // The leaderboard, chat and league item factories produce the EnhancedScrollerCellView
            // base type, so their Create returns that base class rather than the item type.
            Container.BindFactory<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView, LeaderBoardPlayerListItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.leaderBoardPlayerListItem.gameObject);
            Container.BindFactory<BattleReportListItem, BattleReportListItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.battleReportListItem.gameObject);
            Container.BindFactory<LevelUpUnlockGridItem, LevelUpUnlockGridItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.levelUpUnlockGridItem);
            Container.BindFactory<LevelUpPlayerUnlockGridItem, LevelUpPlayerUnlockGridItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.levelUpPlayerUnlockGridItem);
            // HeroUnlockItem has both this factory and a pool below built from the same prefab.
            // The factory makes a new object for each Create, and objects it creates are not
            // tracked by the pool.
            Container.BindFactory<HeroUnlockItem, HeroUnlockItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.heroUnlockItem);

            //Upgrade popup items
            Container.BindFactory<StructureStatusInfosComponent, StructureStatusInfosComponent.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.structureStatusInfosComponent);

            //Colony Mothership popup items
            Container.BindFactory<StructureInfoItem, StructureInfoItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.structureInfoItem);
            // Factories for the crate, hero, currency, booster and pack info rows, each with its
            // own prefab.
            Container.BindFactory<CrateInfoItem, CrateInfoItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.crateInfoItem);
            Container.BindFactory<HeroLeftInfoItem, HeroLeftInfoItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.heroLeftInfoItem);
            Container.BindFactory<CurrencyLeftInfoItem, CurrencyLeftInfoItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.currencyLeftInfoItem);
            Container.BindFactory<BoosterInfoItem, BoosterInfoItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.boosterInfoItem);
            Container.BindFactory<PackInfoItem, PackInfoItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.packInfoItem);

            // Factories for reward items and reward list rows; quest and operation rows below
            // follow the same pattern.
            Container.BindFactory<RewardItem, RewardItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.rewardItem);
            Container.BindFactory<RewardListItem, RewardListItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.rewardListItem);

            Container.BindFactory<QuestListItem, QuestListItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.questListItem);

            Container.BindFactory<OperationListItem, OperationListItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.operationListItem);

            //Gameboard popup items          
            Container.BindFactory<ColonyBuildingHealthBar, ColonyBuildingHealthBar.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.colonyBuildingHealthBar.gameObject);
            // Map slots and tombstones are made through factories so that each instance gets
            // Zenject injection; a plain Instantiate call would not inject them.
            Container.BindFactory<BuildingSlot, BuildingSlot.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.Slot);
            Container.BindFactory<Tombstone, Tombstone.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.Tombstone);

            Container.BindFactory<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView, ChatMessageItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.chatMessageItem);
            Container.BindFactory<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView, LeagueInfoItem.Factory>().FromComponentInNewPrefab(resourcesManager.AssetResources.leagueInfoItem);

            //Pools
            Container.BindMemoryPool<HeroInfoItem, HeroInfoItem.Pool>().WithInitialSize(27)
            .FromComponentInNewPrefab(resourcesManager.AssetResources.heroInfoItem);

            // The three pools start at these sizes: HeroInfoItem 27, HeroUnlockItem
            // MAX_HERO_UNLOCK_ITEM (8) and DailyRewardListItem MAX_ITEM_TO_SHOW (7). Unlike the
            // pools in InstallDependencies, they are not NonLazy, so their first items are made
            // when each pool is first resolved.
            Container.BindMemoryPool<HeroUnlockItem, HeroUnlockItem.Pool>().WithInitialSize(MAX_HERO_UNLOCK_ITEM)
            .FromComponentInNewPrefab(resourcesManager.AssetResources.heroUnlockItem);

            // Seven daily reward rows are pre-built. An eighth spawn while all seven are out adds
            // one more item rather than failing.
            Container.BindMemoryPool<DailyRewardListItem, DailyRewardListItem.Pool>().WithInitialSize(MAX_ITEM_TO_SHOW)
            .FromComponentInNewPrefab(resourcesManager.AssetResources.dailyRewardListItem);
        }
    }
}
