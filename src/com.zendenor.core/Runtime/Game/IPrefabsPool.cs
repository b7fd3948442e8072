namespace Zendenor
{
	using UnityEngine;

	public interface IPrefabsPool<T>
	{
		T Spawn();

		T Spawn(Vector3 position, Quaternion rotation);

		bool Recycle(T instance);

		void RecycleAll();

		void DestroyAll();
	}
}
