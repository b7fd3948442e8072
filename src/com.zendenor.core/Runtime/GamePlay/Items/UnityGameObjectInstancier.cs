namespace Zendenor
{
	using UnityEngine;

	/** Instancier that clones its original with Unity's Instantiate and destroys the instances with Destroy **/
	public class UnityGameObjectInstancier<T> : IGameObjectInstancier<T> where T : Object
	{
		private readonly T original;

		public UnityGameObjectInstancier(T original)
		{
			this.original = original;
		}

		public T Instantiate()
		{
			return original == null ? null : Object.Instantiate(original);
		}

		public T Instantiate(Vector3 position, Quaternion rotation)
		{
			return original == null ? null : Object.Instantiate(original, position, rotation);
		}

		public void Destroy(T obj)
		{
			Object.Destroy(obj);
		}
	}
}
