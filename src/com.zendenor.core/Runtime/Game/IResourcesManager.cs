namespace Zendenor
{
	using UnityEngine;

	public interface IResourcesManager
	{
		Object Load(string path, string name);

		void Unload(Object o);

		void UnloadAll();
	}
}
