/*
 * Keeps one Zenject memory pool of projectile components per projectile id, each built on demand
 * from the projectile's prefab asset id in the game data. Pools are created ahead of time through
 * InstantiatePool, or lazily with a warning on the first GetProjectile for an unknown id.
 * RemoveProjectile returns a component to the pool that matches its own ProjectileVO.Id.
 */
using Zenject;
using System.Collections.Generic;
using UnityEngine;

namespace BriroTia
{
    public class ProjectileManager
    {
        /// <summary>
        /// Field injection happens after the constructor, so these fields are only usable from the
        /// public methods onward.
        /// </summary>
        [Inject]
        private GlobalResourcesManager globalResourcesManager;

        [Inject]
        private GameDataModel gameDataModel;

        [Inject]
        private DiContainer container;

        private Dictionary<int, MemoryPool<BaseProjectileComponent>> projectileVOPoolDictionary;

        public ProjectileManager()
        {
            projectileVOPoolDictionary = new Dictionary<int, MemoryPool<BaseProjectileComponent>>();
        }

        /// <summary>
        /// Defaults: ten instances up front, then the pool grows by one instance whenever a spawn
        /// finds it empty.
        /// </summary>
        private const int INITIAL_POOL_SIZE = 10;
        private const PoolExpandMethods POOL_EXPEND_METHOD = PoolExpandMethods.OneAtATime;

        /// <summary>
        /// Returns whether a pool exists for the id afterwards. An existing pool keeps its original
        /// size and expand method, so the arguments only matter on the first call for an id.
        /// </summary>
        public bool InstantiatePool(int projectileID, int initialSize = INITIAL_POOL_SIZE, PoolExpandMethods poolExpendMethods = POOL_EXPEND_METHOD)
        {
            MemoryPool<BaseProjectileComponent> pool;
            if (!projectileVOPoolDictionary.TryGetValue(projectileID, out pool))
            {
                AddProjectileType(projectileID, initialSize, poolExpendMethods);
            }

            return projectileVOPoolDictionary.ContainsKey(projectileID);
        }

        public BaseProjectileComponent GetProjectile(int projectileID)
        {
            MemoryPool<BaseProjectileComponent> pool;
            if (!projectileVOPoolDictionary.TryGetValue(projectileID, out pool))
            {
                Debug.LogWarning("You should have all pool instanciated (projectile)");
                AddProjectileType(projectileID, INITIAL_POOL_SIZE, POOL_EXPEND_METHOD);
                pool = projectileVOPoolDictionary[projectileID];
            }

            return pool.Spawn();
        }

        public void RemoveProjectile(BaseProjectileComponent baseProjectile)
        {
            MemoryPool<BaseProjectileComponent> pool;
            // A component whose id has no pool is left untouched.
            if (projectileVOPoolDictionary.TryGetValue(baseProjectile.ProjectileVO.Id, out pool))
            {
                pool.Despawn(baseProjectile);
            }
        }
        
        private void AddProjectileType(int projectileId, int initialSize, PoolExpandMethods poolExpendMethods)
        {
            if (!projectileVOPoolDictionary.ContainsKey(projectileId))
            {
                MemoryPoolSettings settings = new MemoryPoolSettings() { InitialSize = initialSize, ExpandMethod = poolExpendMethods };
                // The projectile model is queried by id only when the pool is first created, to
                // get the prefab the factory instantiates.
                ProjectileFactory factory = new ProjectileFactory(container, globalResourcesManager, gameDataModel.ProjectileModel.Get(projectileId).PrefabAssetId);
                // Zenject builds the pool and passes the settings and factory as extra constructor
                // arguments.
                MemoryPool<BaseProjectileComponent> pool = container.Instantiate<BaseProjectileComponent.Pool>(new object[] { settings, factory });
                projectileVOPoolDictionary.Add(projectileId, pool);
            }
        }
    }
}
