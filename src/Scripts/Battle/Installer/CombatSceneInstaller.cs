/*
 * Registers the combat scene's Zenject bindings: scene controllers, factories and pools for UI
 * prefabs, popups with their content, and signals with their command handlers. InstallBindings
 * runs four install steps, and each step only registers bindings on Container; objects are built
 * later when first resolved, except those marked NonLazy, which are created when the container
 * starts. Most prefabs come from resourcesManager.AssetResources, so the injected
 * GlobalResourcesManager must be set before InstallBindings runs. CameraController,
 * inputController and dottedPathDrawerPrefab are assigned on this component in the scene. Signals
 * fired elsewhere reach their handlers' Execute methods through the bindings made in
 * InstallSignals.
 */
using BriroTia;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class CombatSceneInstaller : MonoInstaller
    {
        #region DEPENDENCIES

        /// <summary>
        /// Injected from a parent container; every prefab lookup below reads
        /// resourcesManager.AssetResources, so a null here makes InstallBindings throw a
        /// NullReferenceException.
        /// </summary>
        [Inject] public GlobalResourcesManager resourcesManager;

        #endregion
        
        #region Script references

        /// <summary>
        /// Scene instances assigned in the Inspector and bound as they are by FromInstance in
        /// InstallCombatScene, so whatever is assigned here is what every consumer receives.
        /// </summary>
        public CameraController CameraController;
        public InputController inputController;
        
        #endregion

        #region External game object references
        
        /// <summary>
        /// Prefab for the single DottedPathDrawerComponent; because of AsSingle it is instantiated
        /// once, on first resolve.
        /// </summary>
        [SerializeField]
        private GameObject dottedPathDrawerPrefab;
            
        #endregion

        #region install bindings

        public override void InstallBindings()
        {
            InstallCombatScene();
            InstallFactories();
            InstallPopups();
            InstallSignals();
        }

        private void InstallCombatScene()
        {
            // FromNew creates plain C# instances with new, and AsSingle gives one instance per
            // container, shared by all consumers.
            Container.Bind<MinionsController>().FromNew().AsSingle();
            Container.Bind<PathfindingController>().FromNew().AsSingle();
            // FromComponentInHierarchy looks up an existing component in the scene instead of
            // creating one, so these objects must already be placed in the scene.
            Container.Bind<DefensiveHeroController>().FromComponentInHierarchy();
            Container.Bind<HeroesController>().FromComponentInHierarchy();
            Container.Bind<BattleMediator>().FromComponentInHierarchy();
            
            // Binding to IInitializable makes Zenject call Initialize on BattleMediator and
            // PathfindingController after the container is built.
            Container.Bind<IInitializable>().To<BattleMediator>().FromComponentInHierarchy();
            Container.Bind<IInitializable>().To<PathfindingController>().FromNew().AsSingle();
            Container.Bind<CameraController>().FromInstance(CameraController).AsSingle();
            Container.Bind<InputController>().FromInstance(inputController).AsSingle();

            // NonLazy creates the VisualEffectManager at startup even if nothing injects it.
            Container.Bind<VisualEffectManager>().FromNew().AsSingle().NonLazy();
            
            // AsTransient gives each consumer its own instancier, so the state one consumer sets
            // through Init is not seen by another.
            Container.Bind<ProjectileInstancier>().AsTransient();
            Container.Bind<RicochetProjectileInstancier>().AsTransient();
            Container.Bind<DottedPathDrawerComponent>().FromComponentInNewPrefab(dottedPathDrawerPrefab).AsSingle();
            
            // Because of NonLazy, the 50 FloatingText instances are created from the prefab when
            // the container starts, not when the first one is spawned.
            Container.BindMemoryPool<FloatingText, FloatingText.Pool>()
                .WithInitialSize(50)
                .FromComponentInNewPrefab(resourcesManager.AssetResources.floatingText)
                .NonLazy();
            
            // Five indicators are preallocated and parented under a GameObject named
            // PoolArtilleryProjectileZoneIndicator, which keeps them grouped in the hierarchy.
            Container.BindMemoryPool<ArtilleryProjectileZoneIndicator, ArtilleryProjectileZoneIndicator.Pool>()
                .WithInitialSize(5)
                .FromComponentInNewPrefab(resourcesManager.AssetResources.artilleryProjectileZoneIndicator)
                .UnderTransformGroup("PoolArtilleryProjectileZoneIndicator")
                .NonLazy();
        }
        
        private void InstallFactories()
        {
            // Each factory instantiates a new copy of its prefab on every Create call and returns
            // the bound component from it; none of these bindings is NonLazy.
            Container.BindFactory<BuildingSlot, BuildingSlot.Factory>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.Slot.gameObject);
            
            Container.BindFactory<HeroButton, HeroButton.Factory>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.heroButtonPrefab.gameObject);

            Container.BindFactory<SkillButton, SkillButton.Factory>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.skillButtonPrefab.gameObject);

            Container.BindFactory<HeroHealthBar, HeroHealthBar.Factory>().FromComponentInNewPrefab(
                resourcesManager.AssetResources.heroHealthBar.gameObject);
            
            Container.BindFactory<BuildingHealthBar, BuildingHealthBar.Factory>().FromComponentInNewPrefab(
                resourcesManager.AssetResources.buildingHealthBar.gameObject);
            
            Container.BindFactory<GeneralHealthBar, GeneralHealthBar.Factory>().FromComponentInNewPrefab(
                resourcesManager.AssetResources.generalHealthBar.gameObject);

            Container.BindFactory<BuildingInformationItem, BuildingInformationItem.Factory>().FromComponentInNewPrefab(
                resourcesManager.AssetResources.buildingInformationItem.gameObject);
            
            Container.BindFactory<HeroLeftInfoItem, HeroLeftInfoItem.Factory>().FromComponentInNewPrefab(
                resourcesManager.AssetResources.heroLeftInfoItem);
            
            Container.BindFactory<CurrencyLeftInfoItem, CurrencyLeftInfoItem.Factory>().FromComponentInNewPrefab(
                resourcesManager.AssetResources.currencyLeftInfoItem);
            
            Container.BindFactory<LevelUpPlayerUnlockGridItem, LevelUpPlayerUnlockGridItem.Factory>().FromComponentInNewPrefab(
                resourcesManager.AssetResources.levelUpPlayerUnlockGridItem);

            // HeroHealthBar and BuildingHealthBar get both a factory and a memory pool from the
            // same prefab; the pool reuses despawned instances, while the factory always
            // instantiates new ones.
            Container.BindMemoryPool<HeroHealthBar, HeroHealthBar.Pool>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.heroHealthBar.gameObject);
            
            Container.BindMemoryPool<BuildingHealthBar, BuildingHealthBar.Pool>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.buildingHealthBar.gameObject);
        }

        private void InstallPopups()
        {
            // PopupManager must already exist in the scene; AsSingle makes every consumer share
            // the one that is found.
            Container.Bind<PopupManager>().FromComponentInHierarchy().AsSingle();
            
            // Four bindings share the IPopup contract, so consumers can inject them all as a list;
            // injecting a single IPopup would match several bindings and fail to resolve.
            Container.Bind<IPopup>()
                .To<SmallPopup>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.smallPopupPrefab)
                .AsSingle();
            
            Container.Bind<IPopup>()
                .To<PanelPopup>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.panelPopupPrefab)
                .AsSingle();
            
            Container.Bind<IPopup>()
                .To<FullScreenPopup>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.fullScreenPopupPrefab)
                .AsSingle();

            Container.Bind<IPopup>()
                .To<SpecialPopup>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.specialPopupPrefab)
                .AsSingle();

            // The content types are bound both by concrete type and as IPopupContent, so a
            // consumer can request one type directly or collect every IPopupContent as a list.
            Container.Bind<InfoSmallContent>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.infoPopupContent.gameObject)
                .AsSingle();

            Container.Bind<BattleResultFullscreenContent>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.battleResultPopupContent.gameObject)
                .AsSingle();
            
            Container.Bind<IPopupContent>()
                .To<InfoSmallContent>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.infoPopupContent.gameObject)
                .AsSingle();

            Container.Bind<IPopupContent>()
                .To<BattleResultFullscreenContent>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.battleResultPopupContent.gameObject)
                .AsSingle();
        }

        private void InstallSignals()
        {
            // DeclareSignal makes each signal type available from this container, so classes in
            // the scene can inject and fire it.
            Container.DeclareSignal<MapSignal.SpawnDefensiveUnitSignal>();
            Container.DeclareSignal<MapSignal.SpawnOffensiveUnitSignal>();
            Container.DeclareSignal<MapSignal.SendNearestUnitSignal>();
            Container.DeclareSignal<MapSignal.FindNearestUnitSignal>();
            Container.DeclareSignal<MapSignal.TombestoneUpdateSignal>();
            
            Container.DeclareSignal<UISignal.HideScoutInformations>();
            Container.DeclareSignal<BattleSignal.SpawnCharmedEnemy>();
            Container.DeclareSignal<BattleSignal.CommandCenterInViewSignal>();
            Container.DeclareSignal<BattleSignal.SpawnDefensiveHeroSignal>();
            
            Container.DeclareSignal<BattleSignal.FloatingTextSignal>();
            
            Container.DeclareSignal<ShowInfoPopupCommand>();
            // Firing ShowInfoPopupCommand with a string and a Ref<bool> calls
            // ShowInfoPopupCommandHandler.Execute with those two values; AsSingle keeps one
            // handler for all fires.
            Container.BindSignal<string, Ref<bool>, ShowInfoPopupCommand>()
                .To<ShowInfoPopupCommandHandler>(x => x.Execute)
                .AsSingle();
            
            Container.DeclareSignal<ShowBattleResultPopupCommand>();
            Container.BindSignal<BattleResultPopupInfoVO, Ref<BattleType>, ShowBattleResultPopupCommand>()
                .To<ShowBattleResultPopupCommandHandler>(x => x.Execute)
                .AsSingle();

            Container.DeclareSignal<LoadBattleSceneCommand>();
            Container.BindSignal<Ref<bool>, LoadBattleSceneCommand>()
                .To<LoadBattleSceneCommandHandler>(x => x.Execute)
                .AsSingle();
            
            Container.DeclareSignal<StartBattleCommand>();
            Container.BindSignal<StartBattleRequestVO, StartBattleCommand>()
                .To<StartBattleCommandHandler>(x => x.Execute)
                .AsSingle();

            Container.DeclareSignal<EndBattleCommand>();
            Container.BindSignal<EndBattleRequestVO, EndBattleCommand>()
                .To<EndBattleCommandHandler>(x => x.Execute)
                .AsSingle();
        }

        #endregion
    }
}
