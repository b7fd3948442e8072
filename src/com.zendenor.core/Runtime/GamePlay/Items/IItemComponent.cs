namespace Zendenor
{
	using UnityEngine;

	/** A gameplay component of an item (unit, building, projectile...): active or not, and reset when its item is recycled **/
	public interface IItemComponent
	{
		GameObject gameObject { get; }
		bool IsActive { get; set; }

		void Reset();
	}
}
