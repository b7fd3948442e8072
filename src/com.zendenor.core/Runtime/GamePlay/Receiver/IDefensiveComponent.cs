namespace Zendenor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/** A receiver that can be attacked and destroyed: its tags, where projectiles hit it, and whether it is invincible **/
	public interface IDefensiveComponent : IReceiverComponent, ITagComponent
	{
		event EventHandler OnDestroyed;
		event EventHandler OnTargetedStatusChanged;

		IList<Transform> ImpactPoints { get; }
		bool Invincibility { get; set; }
		bool IsTargeted { get; }
	}
}
