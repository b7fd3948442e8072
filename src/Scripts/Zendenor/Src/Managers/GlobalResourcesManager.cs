/*
 * Loads game assets by id or path and keeps them cached, and manages object pools of instantiated
 * prefabs keyed by resource id. A path is looked up first in the cache, then in an asset bundle,
 * then through Resources, and any found asset is cached under its file name. Pools are created on
 * demand with a factory that instantiates the resource's prefab through a dependency container,
 * and objects are despawned back to the pool of their id or destroyed when it has none.
 * UnloadUnusedAssets clears both caches before asking Unity to unload assets.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace BriroTia
{
    // Factories doesn't have to be a nested class, it's just convenient in this case
	public class GlobalResourcesManager
	{
		/// <summary>
		/// Keyed by file name only, so two paths with the same file name share one entry.
		/// </summary>
		private Dictionary<string, Object> loadedResourcesDictionary;
		private Dictionary<int, MemoryPool<GameObject>> poolByResourceId;
		
		[Inject]
		private GameDataModel gameDataModel;
		[Inject]
		private IAssetBundleManager assetBundleManager;
		
		public GlobalResourcesManager()
		{
			loadedResourcesDictionary = new Dictionary<string, Object>();
			poolByResourceId = new Dictionary<int, MemoryPool<GameObject>>();
		}

		private GlobalResources assetResources;
		public GlobalResources AssetResources
		{
			get
			{
				// The GlobalResources object is found in the loaded scenes on first access and
				// reused afterwards.
				if (assetResources == null)
				{
					assetResources = LoadResources();
				}
				return assetResources;
			}
		}

		public void UnloadPools()
		{
			// Only drops the pool references held here; the pooled GameObjects are not touched.
			poolByResourceId.Clear();
		}
		
		public void LoadSceneFromBundleAdditive(int id)
		{
			var vo = gameDataModel.AssetResourceModel.Get(id);
			var assetName = System.IO.Path.GetFileName(vo.Path);

            assetBundleManager.LoadSceneFromBundle(assetName, vo.BundleName);
		}

		public T GetResourceByName<T>(string path, string bundleName) where T : Object
		{
			Object current = null;
			T cast = null;

			var assetName = System.IO.Path.GetFileName(path);
			// A cached asset of another type gives a null cast, which is logged below and
			// returned.
			if (loadedResourcesDictionary.TryGetValue(assetName, out current))
			{
				cast = current as T;
			}
			else
			{
				current = assetBundleManager.LoadAssetFromBundle<T>(assetName, bundleName);
				// Falls back to Resources.Load with the full path when the bundle lookup returns
				// null; an asset found by neither is not cached, so a later call tries again.
				if (current == null)
				{
					current = Resources.Load(path, typeof(T));
					if (current == null)
					{
						Debug.LogError("Could not find res at path : " + path);
						return null;
					}
				}

				loadedResourcesDictionary.Add(assetName, current);
				cast = current as T;
			}

			if (cast == null)
			{
				Debug.LogError("returned object is null for asset : " + assetName + " (invalid cast ?)");
			}
			
			return cast;
		}
		
		public T GetResourceById<T>(int id) where T : Object
		{
			AssetResourceVO assetResourceVO = gameDataModel.AssetResourceModel.Get(id);
			return GetResourceByName<T>(assetResourceVO.Path, assetResourceVO.BundleName);
		}

		public MemoryPool<GameObject> PreloadPoolByResourceId(int id, int size, DiContainer localContainer)
		{
			// An id of -1 means no resource and yields no pool.
			if(id == -1)
				return null;
			
			MemoryPool<GameObject> pool;
			
			if (!poolByResourceId.TryGetValue(id, out pool))
			{
				MemoryPoolSettings settings = new MemoryPoolSettings {InitialSize = size};
				
				// The factory keeps this container, so later callers for the same id get objects
				// created through the first caller's container.
				ResourceGameObjectFactory factory = new ResourceGameObjectFactory(localContainer, this, id);
				
				pool = localContainer.Instantiate<ResourceGameObjectPool>(new object[] {settings, factory});
				
				poolByResourceId[id] = pool;
				Debug.Log("Create pool : "+id+" of size : "+size);
			}
			else
			{
				// Preloading an existing id grows its pool, so preloading id 5 with 3 and then
				// with 2 gives five objects in total.
				pool.ExpandPoolBy(size);
				Debug.Log("Pool already exist : "+id+" adding : "+size+" new total : "+pool.NumTotal);
			}

			return pool;
		}

		public void DespawnResource(GameObject gameObject, int id)
		{
			MemoryPool<GameObject> pool;
			if (poolByResourceId.TryGetValue(id, out pool))
			{
				pool.Despawn(gameObject);
			}
			else
			{
				Debug.LogWarning("Could not find pool for : " + id);
				// An object with no pool for its id is destroyed instead.
				Object.Destroy(gameObject);
			}
		}
		
		public GameObject GetPooledGameObjectByResourceId(int id, DiContainer container)
		{
			MemoryPool<GameObject> pool;
			if (!poolByResourceId.TryGetValue(id, out pool))
			{
				Debug.Log("Trying to spawn from unknown pool : "+id+" Create pool.");
				// An unknown id gets a new pool of one object, created through the given
				// container.
				pool = PreloadPoolByResourceId(id, 1, container);
			}

			return pool.Spawn();
		}

		private GlobalResources LoadResources()
		{
			return (GlobalResources) Object.FindObjectOfType(typeof(GlobalResources));
		}

		public void UnloadUnusedAssets()
		{
			// Both caches are cleared before unloading, so assets only they still referenced can
			// be unloaded.
			poolByResourceId.Clear();
			loadedResourcesDictionary.Clear();
			Resources.UnloadUnusedAssets();
		}
	
		public class ResourceGameObjectPool : MemoryPool<GameObject>
		{
			/// <summary>
			/// Pooled objects are inactive while waiting in the pool and active only between spawn
			/// and despawn.
			/// </summary>
			protected override void OnCreated(GameObject item)
			{
				item.SetActive(false);
			}

			protected override void OnSpawned(GameObject item)
			{
				item.SetActive(true);
			}

			protected override void OnDespawned(GameObject item)
			{
				item.SetActive(false);
			}

			protected override void Reinitialize(GameObject item)
			{
			}
		}
	
		public class ResourceGameObjectFactory : IFactory<GameObject>
		{
			private DiContainer container;
			private GlobalResourcesManager globalResourcesManager;
			private int prefabId;
			
			public ResourceGameObjectFactory(DiContainer container, GlobalResourcesManager globalResourcesManager, int prefabId)
			{
				this.container = container;
				this.globalResourcesManager = globalResourcesManager;
				this.prefabId = prefabId;
			}

			GameObject IFactory<GameObject>.Create()
			{
				// The prefab is looked up through the resource cache each time and instantiated by
				// the container, so the new object gets its dependencies injected.
				return container.InstantiatePrefab(globalResourcesManager.GetResourceById<GameObject>(prefabId));
			}
		}
	}
}
