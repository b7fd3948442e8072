/*
 * Creates one scene instance per assigned prefab, only once, and parents each under this object at
 * its local origin with the chosen active state. Awake triggers creation, first marking the object
 * to survive scene loads if asked, so the children persist too. GetInstance also triggers it, so
 * lookups made before Awake still get objects.
 */
namespace Zendenor
{
	using System;
	using UnityEngine;

	/** Instantiates the prefabs assigned to it and keeps the instances as its children **/
	public class PrefabInstancier : MonoBehaviour
	{
		public GameObject[] prefabsToInstanciate;
		public bool dontDestroyOnLoad;
		public bool active;

		private bool isInstancied;
		private GameObject[] prefabInstances;

		public GameObject GetInstance(int index)
		{
			if (0 <= index && index < prefabsToInstanciate.Length)
			{
				InstanciatePrefabs();
				return prefabInstances[index];
			}
			else
			{
				throw new Exception("Prefab instance not found");
			}
		}

		public GameObject GetRandomInstance()
		{
			// Int Range excludes the upper bound, so an empty prefab array gives 0 and GetInstance
			// throws.
			int index = UnityEngine.Random.Range(0, prefabsToInstanciate.Length);
			return GetInstance(index);
		}

		void Awake()
		{
			if (this.dontDestroyOnLoad)
			{
				DontDestroyOnLoad(gameObject);
			}
			InstanciatePrefabs();
		}

		private void InstanciatePrefabs()
		{
			if (!isInstancied)
			{
				int count = prefabsToInstanciate.Length;
				prefabInstances = new GameObject[count];
				for (int i = 0; i < count; i++)
				{
					prefabInstances[i] = (GameObject) Instantiate(prefabsToInstanciate[i]);
					prefabInstances[i].SetActive(active);
					// Example: a prefab named Enemy at index 2 becomes EnemyPrefabInstance_2.
					prefabInstances[i].name = prefabsToInstanciate[i].name + "PrefabInstance_" + i;
					prefabInstances[i].transform.parent = transform;
					prefabInstances[i].transform.localPosition = Vector3.zero;
				}
				isInstancied = true;
			}
		}
	}
}
