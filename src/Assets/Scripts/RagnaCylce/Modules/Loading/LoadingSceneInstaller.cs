/*
 * Sets up the loading scene's dependency container. The scene's LoadingMediator is registered to
 * be initialized and to receive each progress signal: server availability, login, then language,
 * game data, mothership, map and asset bundle readiness. Each loading step is declared as a
 * command signal with a single handler, so firing the signal runs that handler's Execute with the
 * signal's arguments. InstallPopups then registers the scene's popup manager and builds the small
 * popup and its content pieces from prefabs held by the global resources manager.
 */
using Zenject;
using System;
using UnityEngine;

namespace BriroTia
{
    public class LoadingSceneInstaller : MonoInstaller
    {
        [Inject]
        public TutorialManager tutorialManager;

        /// <summary>
        /// Must already be injected when InstallBindings runs, because the popup bindings read the
        /// prefab references from it at bind time.
        /// </summary>
        [Inject]
        public GlobalResourcesManager resourcesManager;

        public override void InstallBindings()
        {
            InstallLoadingScene();
            InstallPopups();
        }

        private void InstallLoadingScene()
        {

            // Bound as IInitializable, so the container calls the mediator's Initialize once after
            // injection. The mediator must be a component already present in the scene hierarchy.
            Container.Bind<IInitializable>()
                .To<LoadingMediator>()
                .FromComponentInHierarchy();

            // Each binding routes one signal to one LoadingMediator method. The generic arguments
            // before the signal type are the values passed to that method, here a Ref<Boolean> for
            // server availability and the login response for authentication.
            Container.BindSignal<Ref<Boolean>, ServerSignal.ServerAvailableSignal>().To<LoadingMediator>(x => x.OnGSAvailable).FromComponentInHierarchy();
            Container.BindSignal<AuthenticaticationResponseVO, AuthenticateSignal>().To<LoadingMediator>(x => x.OnLoginComplete).FromComponentInHierarchy();
            Container.BindSignal<ModelSignal.LanguageReadySignal>().To<LoadingMediator>(x => x.OnLanguageLoaded).FromComponentInHierarchy();
            Container.BindSignal<ModelSignal.GameDataModelReadySignal>().To<LoadingMediator>(x => x.OnGameDataLoaded).FromComponentInHierarchy();
            Container.BindSignal<ModelSignal.MothershipChangedSignal>().To<LoadingMediator>(x => x.OnMothershipLoaded).FromComponentInHierarchy();
            Container.BindSignal<ModelSignal.MapModelChangedSignal>().To<LoadingMediator>(x => x.OnUserDataLoaded).FromComponentInHierarchy();
            Container.BindSignal<AssetBundleSignal.AssetBundleReadySignal>().To<LoadingMediator>(x => x.OnAssetBundleLoaded).FromComponentInHierarchy();


            // A command signal is declared before it is bound or fired. AsSingle means one handler
            // object serves every firing of that command.
            Container.DeclareSignal<GetServerEnvironmentCommand>();
            Container.BindSignal<GetServerEnvironmentRequestVO, GetServerEnvironmentCommand>().To<GetServerEnvironmentCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<LoadAssetBundleCommand>();
            Container.BindSignal<LoadAssetBundleCommand>().To<LoadAssetBundleCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<InitLanguageCommand>();
            Container.BindSignal<InitLanguageCommand>().To<InitLanguageCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<LoadLanguageCommand>();
            Container.BindSignal<LoadLanguageServiceRequestVO, LoadLanguageCommand>().To<LoadLanguageCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<LoadGameDataCommand>();
            Container.BindSignal<LoadGameDataServiceRequestVO, LoadGameDataCommand>().To<LoadGameDataCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetServerDataCommand>();
            Container.BindSignal<GetServerDataRequestVO, GetServerDataCommand>().To<GetServerDataCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetUserDataCommand>();
            Container.BindSignal<GetUserDataRequestVO, GetUserDataCommand>().To<GetUserDataCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<GetMothershipDataCommand>();
            Container.BindSignal<GetMothershipDataRequestVO, GetMothershipDataCommand>().To<GetMothershipDataCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowInfoPopupCommand>();
            // The info, maintenance and update popups take a Ref<Boolean>, with a message for info
            // and maintenance; the values pass unchanged to the handler's Execute.
            Container.BindSignal<String, Ref<Boolean>, ShowInfoPopupCommand>().To<ShowInfoPopupCommandHandler>(x => x.Execute).AsSingle();

            Container.BindSignal<String, ShowDownloadPopupCommand>().To<ShowDownloadPopupCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowMaintenanceCommand>();
            Container.BindSignal<String, Ref<Boolean>, ShowMaintenanceCommand>().To<ShowMaintenanceCommandHandler>(x => x.Execute).AsSingle();

            Container.DeclareSignal<ShowUpdateCommand>();
            Container.BindSignal<Ref<Boolean>, ShowUpdateCommand>().To<ShowUpdateCommandHandler>(x => x.Execute).AsSingle();
        }

        private void InstallPopups()
        {
            // PopupManager comes from the scene, while the popup shell and each content piece are
            // spawned from prefabs and reused because of AsSingle.
            Container.Bind<PopupManager>().FromComponentInHierarchy().AsSingle();
            Container.Bind<IPopup>().To<SmallPopup>().FromComponentInNewPrefab(resourcesManager.AssetResources.smallPopupPrefab).AsSingle();
            // Each content type is bound twice: by its own class, for code that asks for that
            // class, and as IPopupContent. A request for a list of IPopupContent therefore sees
            // all four contents.
            Container.Bind<InfoSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.infoPopupContent.gameObject).AsSingle();
            Container.Bind<IPopupContent>().To<InfoSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.infoPopupContent.gameObject).AsSingle();
            Container.Bind<DownloadSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.downloadPopupContent.gameObject).AsSingle();
            Container.Bind<IPopupContent>().To<DownloadSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.downloadPopupContent.gameObject).AsSingle();
            Container.Bind<MaintenanceSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.maintenancePopupContent.gameObject).AsSingle();
            Container.Bind<IPopupContent>().To<MaintenanceSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.maintenancePopupContent.gameObject).AsSingle();
            Container.Bind<UpdateSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.updateSmallContent.gameObject).AsSingle();
            Container.Bind<IPopupContent>().To<UpdateSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.updateSmallContent.gameObject).AsSingle();
        }
    }
}
