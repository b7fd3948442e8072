namespace Zendenor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	/**
	 * Pools some VO/Prefab instances of the passed type.
	 * Needs an IGameObjectInstancier<T> implementation to create the type instances when the pool itself needs to be initialized or when we ask for an instance that is not in the pool.
	 */
	public class PrefabsPool<T> : IPrefabsPool<T> where T : UnityEngine.Object
	{
		/** Default amount of T instances to instanciate every time the pool needs to grow **/
		public int AllocationAmount { get; set; }

		/** Maximum amount of T instances. If the pool has reached that limit, the Spawn function will return null even if there is still instances available in the pool **/
		public int LimitAmount { get; set; }

		public IList<T> SpawnedInstances
		{
			get { return spawnedInstances; }
		}

		public IList<T> RecycledInstances
		{
			get { return recycledInstances; }
		}

		private System.Collections.Generic.Queue<T> instancesPool;
		private IGameObjectInstancier<T> objectInstancier;
		private readonly IList<T> spawnedInstances;
		private readonly IList<T> recycledInstances;
		private bool defaultActiveStatus;

		public event EventHandler LimitReached;

		/// <summary>
		/// Preloads preloadAmount instances at once, each set to defaultActiveStatus.
		/// AllocationAmount starts at 1, and LimitAmount starts at 0, which means no cap.
		/// </summary>
		public PrefabsPool(IGameObjectInstancier<T> objectInstancier, int preloadAmount, bool defaultActiveStatus)
		{
			this.objectInstancier = objectInstancier;
			this.defaultActiveStatus = defaultActiveStatus;
			AllocationAmount = 1;
			LimitAmount = 0;
			instancesPool = new Queue<T>(preloadAmount);
			spawnedInstances = new List<T>(preloadAmount);
			recycledInstances = new List<T>(preloadAmount);
			LoadInstances(preloadAmount);
		}

		// Destructor : check if there is remaining prefab live in the scene and destroy them
		~PrefabsPool()
		{
			// Destroys both the queued instances and those still spawned when the pool is
			// collected.
			DestroyAll();
		}

		/// <summary>
		/// New instances go only into the queue, never into the spawned or recycled lists.
		/// </summary>
		private void LoadInstances(int count)
		{
			for (int i = 0; i < count; i ++)
			{
				T newInstance = objectInstancier.Instantiate();
				SetObjectActive(newInstance, defaultActiveStatus);
				this.instancesPool.Enqueue(newInstance);
			}
		}

		/** Spawns an instance of this prefab. You can specify the world position and the world rotation **/
		public T Spawn(Vector3 position, Quaternion rotation)
		{
			// A LimitAmount of 0 or less disables the cap. At the cap, Spawn returns null even
			// when the queue still holds instances.
			if (LimitAmount > 0 && SpawnedInstances.Count >= LimitAmount)
				return null;

			// An empty queue grows by AllocationAmount. With AllocationAmount at 0 or less nothing
			// is loaded, and Dequeue throws.
			if (instancesPool.Count == 0)
			{
				LoadInstances(AllocationAmount);
			}

			T objectInstance = instancesPool.Dequeue();
			// Only GameObject and Component have a transform, so any other T throws here.
			if (objectInstance is GameObject)
			{
				var objectGameObject = objectInstance as GameObject;
				objectGameObject.transform.position = position;
				objectGameObject.transform.rotation = rotation;
			}
			else if (objectInstance is Component)
			{
				var objectComponent = objectInstance as Component;
				objectComponent.transform.position = position;
				objectComponent.transform.rotation = rotation;
			}
			else
			{
				throw new Exception("Unable to set the position and rotation of an object of type " + objectInstance.GetType());
			}

			SetObjectActive(objectInstance, true);

			this.spawnedInstances.Add(objectInstance);
			// An instance leaves the recycled list when it is spawned again; preloaded instances
			// were never in it.
			this.recycledInstances.Remove(objectInstance);

			// Fires on the spawn that brings the count up to LimitAmount. For example, with a
			// limit of 3 it fires on the third spawn. It fires again each time recycling lets the
			// count climb back.
			if (LimitReached != null)
			{
				if (LimitAmount > 0 && SpawnedInstances.Count >= LimitAmount)
					LimitReached(this, EventArgs.Empty);
			}
			// Sent after activation and list updates; a missing OnSpawned receiver is not an
			// error.
			BroadcastObjectMessage(objectInstance, "OnSpawned");
			return objectInstance;
		}

		/** Spawns an instance of this prefab **/
		public T Spawn()
		{
			// Same flow as the positioned overload, but the transform stays as it was at recycle
			// time, and a T that is neither GameObject nor Component does not throw.
			if (LimitAmount > 0 && SpawnedInstances.Count >= LimitAmount)
				return null;

			if (instancesPool.Count == 0)
			{
				LoadInstances(AllocationAmount);
			}

			T objectInstance = instancesPool.Dequeue();
			SetObjectActive(objectInstance, true);
			
			this.spawnedInstances.Add(objectInstance);
			this.recycledInstances.Remove(objectInstance);

			if (LimitReached != null)
			{
				if (LimitAmount > 0 && SpawnedInstances.Count >= LimitAmount)
					LimitReached(this, EventArgs.Empty);
			}
			BroadcastObjectMessage(objectInstance, "OnSpawned");
			return objectInstance;
		}

		/** Set the active status of either a GameObject or a Component to the specified value**/
		private void SetObjectActive(T objectInstance, bool value)
		{
			// Objects that are neither GameObject nor Component are left untouched.
			if (objectInstance != null)
			{
				if (objectInstance is GameObject)
				{
					((objectInstance as GameObject)).SetActive(value);
				}
				else if (objectInstance is Component)
				{
					((objectInstance as Component)).gameObject.SetActive(value);
				}
			}
		}

		/** Broadcast a message on all the components attached to the object (if it's a GameObject) or the object itself (if it's a Component) **/
		private void BroadcastObjectMessage(T objectInstance, string message)
		{
			if (objectInstance != null)
			{
				if (objectInstance is GameObject)
				{
					((objectInstance as GameObject)).SendMessage(message, SendMessageOptions.DontRequireReceiver);
				}
				else if (objectInstance is Component)
				{
					((objectInstance as Component)).SendMessage(message, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		/** Recycle the passed instance. Means that the instance will be disabled and will be available for spawning in the future.
		 * Do not call it directly, you need to call Recycle(T instance) or RecycleAll()
		 */
		private void RecycleAndReEnqueue(T instance)
		{
			// The instance is queued and listed before OnRecycled is sent. It is switched to
			// defaultActiveStatus only afterwards, so the message reaches it in its spawned state.
			instancesPool.Enqueue(instance);
			recycledInstances.Add(instance);
			BroadcastObjectMessage(instance, "OnRecycled");
			SetObjectActive(instance, defaultActiveStatus);
		}

		/** Recycle a specific instance of this prefab **/
		public bool Recycle(T instance)
		{
			// Only instances currently spawned by this pool are recycled; anything else, including
			// a second call on the same instance, returns false.
			if (spawnedInstances.Remove(instance))
			{
				RecycleAndReEnqueue(instance);
				return true;
			}
			return false;
		}

		/** Recycle all the instances of this prefab that are active **/
		public void RecycleAll()
		{
			// Loops without removing and clears once at the end, so indices stay valid; null
			// entries are dropped rather than re-enqueued.
			var spawnedObjectsCount = SpawnedInstances.Count;
			for (var i = 0; i < spawnedObjectsCount; i++)
			{
				if (spawnedInstances[i] != null)
				{
					RecycleAndReEnqueue(spawnedInstances[i]);
				}
			}
			spawnedInstances.Clear();
		}

		/** Remove all this type of instantiated prefab from the game. Be careful not to use it when you how still variables referencing this prefab. **/
		public void DestroyAll()
		{
			// Recycled instances also sit in the queue, so destroying the queue and the spawned
			// list covers them, and the recycled list only needs clearing.
			foreach (var objectInstance in instancesPool)
			{
				if (objectInstance != null)
				{
					objectInstancier.Destroy(objectInstance);
				}
			}
			var spawnedObjectsCount = SpawnedInstances.Count;
			for (var i = 0; i < spawnedObjectsCount; i++)
			{
				if (spawnedInstances[i] != null)
				{
					objectInstancier.Destroy(spawnedInstances[i]);
				}
			}

			instancesPool.Clear();
			spawnedInstances.Clear();
			recycledInstances.Clear();
		}
	}
}
