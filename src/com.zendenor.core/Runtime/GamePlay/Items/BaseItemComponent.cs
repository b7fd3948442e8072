namespace Zendenor
{
	using UnityEngine;
	using Zendenor.GamePlay.Items;

	/** Base of the item components: the active flag and the cached access to the item's other components **/
	public abstract class BaseItemComponent : MonoBehaviour, IItemComponent
	{
		[SerializeField]
		protected bool isActive = true;

		private readonly ItemComponentCache cache = new ItemComponentCache();

		public virtual bool IsActive
		{
			get { return isActive; }
			set { isActive = value; }
		}

		public T GetCachedItemComponent<T>()
		{
			return cache.Get<T>(gameObject);
		}

		public T GetCachedItemOrCreateComponent<T>() where T : Component
		{
			return cache.GetOrCreate<T>(gameObject);
		}

		public abstract void Reset();
	}
}
