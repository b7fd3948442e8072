/*
 * Sets up the season end scene's container. ReloadDataOverSignal goes to the
 * SeasonEndFullscreenContent found in the scene. The server data, game data, user data and reload
 * commands each get one handler instance that runs when the command fires. InstallPopups registers
 * the scene's popup manager and the info popup, both built from prefabs held by the injected
 * GlobalResourcesManager.
 */
using System;
using Zenject;



namespace BriroTia
{
    public class SeasonEndSceneInstaller : MonoInstaller
    {
        [Inject]
        public GlobalResourcesManager resourcesManager;
        
        
        public override void InstallBindings()
        {
            Container.DeclareSignal<ReloadDataOverSignal>();
            Container.BindSignal<ReloadDataOverSignal>().To<SeasonEndFullscreenContent>(x => x.OnDataReloaded).FromComponentInHierarchy();
            
            Container.DeclareSignal<ShowInfoPopupCommand>();
            Container.BindSignal<String, Ref<Boolean>, ShowInfoPopupCommand>().To<ShowInfoPopupCommandHandler>(x => x.Execute).AsSingle();
            
            Container.DeclareSignal<GetServerDataCommand>();
            Container.BindSignal<GetServerDataRequestVO, GetServerDataCommand>()
                .To<GetServerDataCommandHandler>(x => x.Execute).AsSingle();
            
            Container.DeclareSignal<LoadGameDataCommand>();
            Container.BindSignal<LoadGameDataServiceRequestVO, LoadGameDataCommand>().To<LoadGameDataCommandHandler>(x => x.Execute).AsSingle();
            
            Container.DeclareSignal<GetUserDataCommand>();
            Container.BindSignal<GetUserDataRequestVO, GetUserDataCommand>().To<GetUserDataCommandHandler>(x => x.Execute).AsSingle();
                
            // FromNew creates the handler through the container, so its injected fields are filled
            // in. AsSingle keeps that one instance for every later reload.
            Container.DeclareSignal<ReloadDataCommand>();
            Container.BindSignal<ReloadDataCommand>()
            .To<ReloadDataCommandHandler>(x => x.Execute)
            .FromNew()
            .AsSingle();
            
            InstallPopups();
        }
        
        /// <summary>
        /// Follows the loading scene's popup setup, but registers only the info content.
        /// </summary>
        private void InstallPopups()
        {
            Container.Bind<PopupManager>().FromComponentInHierarchy().AsSingle();
            Container.Bind<IPopup>()
                .To<SmallPopup>()
                .FromComponentInNewPrefab(resourcesManager.AssetResources.smallPopupPrefab)
                .AsSingle();
            Container.Bind<InfoSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.infoPopupContent.gameObject).AsSingle();
            Container.Bind<IPopupContent>().To<InfoSmallContent>().FromComponentInNewPrefab(resourcesManager.AssetResources.infoPopupContent.gameObject).AsSingle();
        }
    }
}
