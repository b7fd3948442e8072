namespace Zendenor
{
	/** An item launched by another item (a projectile, a skill) that knows its owner **/
	public interface IOwnableComponent : IItemComponent
	{
		void SetOwner(IItemComponent owner);
	}
}
