namespace Zendenor
{
	using UnityEngine;

	/** An emitter that attacks: on impact, in an area (AOE) or by launching projectiles **/
	public interface IOffensiveComponent : IEmitterComponent
	{
		bool AOE { get; set; }
		float AOEMultiplier { get; set; }
		IAOEEmitterComponent AOEEmitter { get; set; }
		GameObject ProjectilePrefab { get; set; }
		int ProjectilesCount { get; set; }
		Transform ProjectileAnchor { get; set; }
		int NumberOfProjectilesByEmission { get; set; }
		bool AutoManagedProjectile { get; set; }
		IGameObjectInstancier<GameObject> Instancier { get; set; }
	}
}
