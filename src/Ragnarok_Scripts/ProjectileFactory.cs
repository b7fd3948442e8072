/*
 * Zenject factory that instantiates a projectile prefab, looked up by asset id in the global
 * resources manager, through the container so the new projectile gets its injected dependencies.
 * Each Create call builds a new instance from the same asset id.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    /// <summary>
    /// Factory qui crée un projectile depuis un identifiant de ressource
    /// </summary>
    public class ProjectileFactory : IFactory<BaseProjectileComponent>
    {
        private DiContainer container;
        private GlobalResourcesManager globalResourcesManager;
        private int projectileAssetId;

        public ProjectileFactory(DiContainer container, GlobalResourcesManager globalResourcesManager, int projectileAssetId)
        {
            this.container = container;
            this.globalResourcesManager = globalResourcesManager;
            this.projectileAssetId = projectileAssetId;
        }

        public BaseProjectileComponent Create()
        {
            return container.InstantiatePrefabForComponent<BaseProjectileComponent>(globalResourcesManager.GetResourceById<GameObject>(projectileAssetId));
        }
    }
}
