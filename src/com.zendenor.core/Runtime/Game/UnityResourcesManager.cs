/*
 * Caches assets loaded through Resources.Load, keyed by path joined with name, so repeated loads
 * return the same object. Unload finds an asset's key by reference, then unloads and forgets it.
 */
namespace Zendenor
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// <para>Manager for the ressources which are loaded using the unity api</para>
	/// </summary>
	public class UnityResourcesManager : IResourcesManager
	{
		private IDictionary<string, Object> ressources;

		public UnityResourcesManager()
		{
			ressources = new Dictionary<string, Object>();
		}

		public Object Load(string path, string name)
		{
			// Joined without a separator: "Prefabs/" + "Enemy" gives "Prefabs/Enemy".
			var resPath = path + name;
			if (ressources.ContainsKey(resPath))
			{
				return ressources[resPath];
			}

			var res = Resources.Load(path+name);
			// Failed loads are not cached, so later calls retry Resources.Load.
			if (null != res)
			{
				ressources.Add(resPath, res);
				return res;
			}

			return null;
		}

		public void Unload(Object o)
		{
			string objectKey = string.Empty;
			foreach (var ress in ressources)
			{
				if (ress.Value == o)
				{
					objectKey = ress.Key;
					break;
				}
			}

			// An empty key means the object was never cached.
			if (objectKey.Length > 0)
			{
				Resources.UnloadAsset(o);
				ressources.Remove(objectKey);
			}
		}

		public void UnloadAll()
		{
			foreach (var ress in ressources)
			{
				Resources.UnloadAsset(ress.Value);
			}
		}
	}
}
