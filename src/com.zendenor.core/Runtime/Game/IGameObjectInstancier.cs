namespace Zendenor
{
	using UnityEngine;

	/** Creates and destroys the instances that a pool or an emitter hands out **/
	public interface IGameObjectInstancier<T>
	{
		T Instantiate();

		T Instantiate(Vector3 position, Quaternion rotation);

		void Destroy(T obj);
	}
}
