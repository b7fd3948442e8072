/*
 * Keeps one Zenject memory pool of visual effects per effect id and hands out spawned effects that
 * return to their pool when they stop. A pool is created either ahead of time by InstantiatePool
 * or on the first PlayEffect for that id. AddVisualEffectType builds the pool from the effect's
 * data through a VisualEffectFactory, and calling it again for a known id grows the existing pool
 * instead. PlayEffect subscribes OnEffectStopped to each spawned effect, and that handler
 * unsubscribes the effect and despawns it back into the pool found by its Id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
  
    public class VisualEffectManager
    {
        private const int INITIAL_POOL_SIZE = 1;
        private const PoolExpandMethods POOL_EXPEND_METHOD = PoolExpandMethods.OneAtATime;

        [Inject] private GlobalResourcesManager globalResourcesManager;
        [Inject] private DiContainer container;
        [Inject] GameDataModel gameDataModel;
      
        /// <summary>
        /// Pools keyed by effect id. Entries are added only by AddVisualEffectType and are never
        /// removed.
        /// </summary>
        Dictionary<int, MemoryPool<IVisualEffect>> visualEffectsIdPoolDictionary;

        public VisualEffectManager()
        {
            visualEffectsIdPoolDictionary = new Dictionary<int, MemoryPool<IVisualEffect>>();
        }

    
        public void InstantiatePool(int id, int initialSize = INITIAL_POOL_SIZE, PoolExpandMethods poolExpendMethods = POOL_EXPEND_METHOD)
        {
            // An id of -1 is skipped, so no pool is built for it.
            if (id != -1)
            {
                AddVisualEffectType(id, initialSize, poolExpendMethods);
            }
        }

        public IVisualEffect PlayEffect(int id, Vector3 position, float effectsScale)
        {
            MemoryPool<IVisualEffect> pool = GetPool(id);

            IVisualEffect effect = pool.Spawn();
            // The handler is added on every spawn and removed in OnEffectStopped. A reused pooled
            // instance therefore carries at most one subscription, as long as each play ends with
            // OnStop.
            effect.OnStop += OnEffectStopped;

            return effect.Play(position, effectsScale);
        }

        public IVisualEffect PlayEffect(int id, Transform owner, bool doKeepOwner, float effectsScale)
        {
            MemoryPool<IVisualEffect> pool = GetPool(id);

            IVisualEffect effect = pool.Spawn();
            effect.OnStop += OnEffectStopped;

            return effect.Play(owner, doKeepOwner, effectsScale);
        }

        /// <summary>
        /// Finds the pool through the Id the factory stamped on the effect. An effect whose id has
        /// no pool is ignored.
        /// </summary>
        public void RemoveEffect(IVisualEffect effect)
        {
            MemoryPool<IVisualEffect> pool;
            if (visualEffectsIdPoolDictionary.TryGetValue(effect.Id, out pool))
            {
                pool.Despawn(effect);
            }
        }

        private void AddVisualEffectType(int id, int initialSize, PoolExpandMethods poolExpendMethods)
        {
            // The data lookup runs even when the pool already exists, although only the new-pool
            // branch uses it.
            VisualEffectVO effectVO = gameDataModel.VisualEffectModel.Get(id);

            MemoryPool<IVisualEffect> pool;
            if (!visualEffectsIdPoolDictionary.TryGetValue(id, out pool))
            {
                var poolSettings = new MemoryPoolSettings();
                poolSettings.InitialSize = initialSize;
                poolSettings.ExpandMethod = poolExpendMethods;

                Debug.Log("Init Pool : " + id + " with size : " + initialSize);

                VisualEffectFactory factory = new VisualEffectFactory(container, globalResourcesManager, effectVO);
                // The pool is built through the container so Zenject can inject it, with the
                // settings and factory passed as extra constructor arguments.
                pool = container.Instantiate<Pool>(new object[] { poolSettings, factory });

                visualEffectsIdPoolDictionary.Add(id, pool);
            }
            else
            {
                Debug.Log("Pool : " + id + " already exist, adding : " + initialSize);
                // For a known id, initialSize acts as an increment: InstantiatePool(7, 3) called
                // twice gives a pool created at 3 and then expanded by 3.
                pool.ExpandPoolBy(initialSize);
            }


        }

        private void OnEffectStopped(object sender, EventArgs e)
        {
            ((IVisualEffect)sender).OnStop -= OnEffectStopped;

            RemoveEffect((IVisualEffect)sender);
        }

        MemoryPool<IVisualEffect> GetPool(int id)
        {
            MemoryPool<IVisualEffect> pool;

            if (!visualEffectsIdPoolDictionary.TryGetValue(id, out pool))
            {
                // This fallback runs when PlayEffect comes before InstantiatePool. It builds a
                // pool of INITIAL_POOL_SIZE (1) that expands one item at a time.
                Debug.LogWarning("Pool instanciated, need some verification on initial size or initialization time");
                AddVisualEffectType(id, INITIAL_POOL_SIZE, POOL_EXPEND_METHOD);
                pool = visualEffectsIdPoolDictionary[id];
            }

            return pool;
        }

        /// <summary>
        /// Creates one effect each time the pool needs an item. It loads the prefab by the data's
        /// asset resource id, instantiates it through the container, and sets the effect's Id so
        /// RemoveEffect can find the pool later.
        /// </summary>
        public class VisualEffectFactory : IFactory<IVisualEffect>
        {
            DiContainer container;
            GlobalResourcesManager globalResourcesManager;
            VisualEffectVO vo;

            public VisualEffectFactory(DiContainer container, GlobalResourcesManager globalResourcesManager, VisualEffectVO vo)
            {
                this.container = container;
                this.globalResourcesManager = globalResourcesManager;
                this.vo = vo;
            }

            public IVisualEffect Create()
            {
                GameObject prefab = globalResourcesManager.GetResourceById<GameObject>(vo.AssetResourceId);

                IVisualEffect effect = container.InstantiatePrefabForComponent<IVisualEffect>(prefab);
                effect.Id = vo.Id;

                return effect;
            }
        }

        /// <summary>
        /// Every hook here is empty, so spawning and despawning do nothing extra to an item beyond
        /// the base MemoryPool bookkeeping.
        /// </summary>
        public class Pool : MemoryPool<IVisualEffect>
        {
            protected override void OnCreated(IVisualEffect item)
            {
               
            }

            protected override void OnSpawned(IVisualEffect item)
            {
               
            }

            protected override void OnDespawned(IVisualEffect item)
            {
                
            }

            protected override void Reinitialize(IVisualEffect item)
            {
                
            }
        }
    }
}
