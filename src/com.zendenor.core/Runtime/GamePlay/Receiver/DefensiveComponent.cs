namespace Zendenor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/** The health of an item: emissions move it unless it is invincible, and it is destroyed when its amount falls to zero **/
	public class DefensiveComponent : ReceiverComponent, IDefensiveComponent
	{
		[SerializeField]
		private TagList tagList = new TagList();

		[SerializeField]
		private List<Transform> impactPoints = new List<Transform>();

		public event EventHandler OnDestroyed;

		public TagList TagList
		{
			get { return tagList; }
		}

		public IList<Transform> ImpactPoints
		{
			get { return impactPoints; }
		}

		public bool Invincibility { get; set; }

		public override void Receive(IEmitterComponent source, float multiplier = 1f)
		{
			if (Invincibility || Amount <= 0f)
			{
				return;
			}
			base.Receive(source, multiplier);
			if (Amount <= 0f)
			{
				OnDestroyed?.Invoke(this, EventArgs.Empty);
			}
		}

		public override void Reset()
		{
			base.Reset();
			Invincibility = false;
		}

		public virtual void OnDestroy()
		{
			ClearEvents();
			OnDestroyed = null;
		}
	}
}
