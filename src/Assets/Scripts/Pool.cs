/*
 * A Zenject memory pool of projectile components that calls Reset on each object when it is handed
 * out again.
 */
namespace BriroTia {
	public class Pool : Zenject.MemoryPool<BaseProjectileComponent> {
		protected override void Reinitialize(BaseProjectileComponent obj) {
			obj.Reset();
		}
	}
}
