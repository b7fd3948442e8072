namespace Zendenor
{
	/** A projectile launched by an offensive component: it moves to the target and emits on arrival **/
	public interface IProjectileComponent : IOwnableComponent
	{
		IOffensiveComponent OffensiveComponent { get; }
		IMovementComponent MovementComponent { get; }
	}
}
