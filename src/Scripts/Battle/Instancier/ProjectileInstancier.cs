/*
 * Produces projectile GameObjects for one attacker using stats given at Init. Init caches the
 * owner's detector and offensive components. Instantiate takes an instance from
 * GlobalResourcesManager by the prefab asset id, attaches the owner and initializes the projectile
 * with the stats and the detector's tag filter. Destroy hands the object back through
 * DespawnResource under the same asset id. Init must run before Instantiate or Destroy, since both
 * read ProjectileStatsVO.
 */
using UnityEngine;
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using Zenject;

namespace BriroTia
{
    public class ProjectileInstancier : IGameObjectInstancier<GameObject>
    {
        [Inject]
        protected DiContainer container;

        [Inject]
        protected GlobalResourcesManager globalResourcesManager;

        protected IDetectorComponent detectorComponent;

        private IOffensiveComponent ownerOffensiveComponent;

        public ProjectileStatsVO ProjectileStatsVO { get; private set; }

        public GameObject Original { get; set; }

        public void Init(ProjectileStatsVO projectileStatsVO, BaseItemAI owner)
        {
            ProjectileStatsVO = projectileStatsVO;
            // With a null owner both cached components stay null, so Instantiate uses a fresh
            // TagFilter and leaves the projectile without an owner.
            detectorComponent = owner != null ? owner.GetCachedItemComponent<IDetectorComponent>() : null;
            ownerOffensiveComponent = owner != null ? owner.GetCachedItemComponent<IOffensiveComponent>() : null;
        }

        public virtual GameObject Instantiate()
        {
            // A default TagFilter is used when there is no detector, so the projectile always
            // receives a filter.
            TagFilter tagFilter = detectorComponent != null ? detectorComponent.TagFilter : new TagFilter();

            BaseProjectileComponent projectile = globalResourcesManager
                .GetPooledGameObjectByResourceId(ProjectileStatsVO.Projectile.PrefabAssetId, container)
                .GetComponent<BaseProjectileComponent>();

            // SetOwner is skipped rather than called with null when the owner had no offensive
            // component.
            if (ownerOffensiveComponent != null)
            {
                projectile.SetOwner(ownerOffensiveComponent);
            }

            projectile.InitComponents(
                ProjectileStatsVO.Projectile,
                ProjectileStatsVO.AttackType,
                ProjectileStatsVO.AttackRate,
                ProjectileStatsVO.AttackDelay,
                ProjectileStatsVO.AttackValue,
                ProjectileStatsVO.Speed,
                ProjectileStatsVO.AOERange,
                ProjectileStatsVO.AOEMultiplier,
                ProjectileStatsVO.NumberOfProjectilesByEmission,
                tagFilter);

            return projectile.gameObject;
        }

        /// <summary>
        /// Position and rotation are applied after full initialization and override whatever
        /// transform the fetched instance had.
        /// </summary>
        public GameObject Instantiate(Vector3 position, Quaternion rotation)
        {
            GameObject projectile = Instantiate();
            projectile.transform.position = position;
            projectile.transform.rotation = rotation;
            return projectile;
        }

        public void Destroy(GameObject obj)
        {
            // Destroy uses the same PrefabAssetId that Instantiate fetched with, so
            // ProjectileStatsVO must not be replaced between the two calls.
            globalResourcesManager.DespawnResource(obj, ProjectileStatsVO.Projectile.PrefabAssetId);
        }
    }
}
