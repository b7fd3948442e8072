/*
 * Get checks the dictionary first and falls back to GetComponent when the entry is missing or
 * destroyed; GetOrCreate adds the component when Get finds none.
 */
namespace Zendenor.GamePlay.Items
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/** The components of an item found once by type and kept, until they are destroyed **/
	public class ItemComponentCache
	{
		private readonly Dictionary<Type, object> components = new Dictionary<Type, object>();

		public T Get<T>(GameObject owner)
		{
			object found;
			// Unity's null check through the cast makes destroyed entries be looked up again;
			// failed lookups are not stored.
			if (!components.TryGetValue(typeof(T), out found) || found as UnityEngine.Object == null)
			{
				found = owner.GetComponent<T>();
				if (found as UnityEngine.Object != null)
				{
					components[typeof(T)] = found;
				}
			}
			return found == null ? default(T) : (T)found;
		}

		public T GetOrCreate<T>(GameObject owner) where T : Component
		{
			T found = Get<T>(owner);
			if (found == null)
			{
				found = owner.AddComponent<T>();
				components[typeof(T)] = found;
			}
			return found;
		}
	}
}
