/*
 * Receive adds the emitter's amount for this receiver's channel, times the multiplier, clamps it,
 * then raises OnReceived with the real change and OnLimitReached when a changed amount sits at a
 * limit. ChangeTargeters counts the emitters aiming at it and signals each time IsTargeted flips.
 * Reset clears the alters and refills the amount to the maximum.
 */
namespace Zendenor
{
	using System;
	using UnityEngine;
	using Zendenor.GamePlay.Components;

	/** Base receiver: adds the amount of its channel that an emitter issues, kept between the minimum and the (altered) maximum **/
	public class ReceiverComponent : BaseItemComponent, IReceiverComponent
	{
		[SerializeField]
		private int channel;

		[SerializeField]
		private float amount = 100f;

		[SerializeField]
		private float maximumAmount = 100f;

		[SerializeField]
		private float minimumAmount;

		private readonly AlterList alters = new AlterList();
		private int targeters;

		public event EventHandler<ReceiverComponentEventArgs> OnReceived;
		public event EventHandler OnLimitReached;
		public event EventHandler OnTargetedStatusChanged;

		public float Amount
		{
			get { return amount; }
			set { amount = value; }
		}

		public float MaximumAmount
		{
			get { return alters.Compute(AlterProperty.MaximumAmount, maximumAmount, -1); }
			set { maximumAmount = value; }
		}

		public float MinimumAmount
		{
			get { return minimumAmount; }
			set { minimumAmount = value; }
		}

		public bool IsMinimumLimitReached
		{
			get { return amount <= minimumAmount; }
		}

		/** Whether an emitter has it as target **/
		public bool IsTargeted
		{
			get { return targeters > 0; }
		}

		public virtual void Receive(IEmitterComponent source, float multiplier = 1f)
		{
			if (!IsActive)
			{
				return;
			}
			float previous = amount;
			// With amount 90, an emitted 30, multiplier 1 and maximum 100 the result is 100, and
			// OnReceived reports +10, not +30.
			amount = Mathf.Clamp(amount + source.GetAmount(channel) * multiplier, minimumAmount, MaximumAmount);
			OnReceived?.Invoke(this, new ReceiverComponentEventArgs(source, amount - previous));
			// A hit that leaves the amount unchanged, such as more damage at the minimum, raises
			// no limit event.
			if (amount != previous && (amount <= minimumAmount || amount >= MaximumAmount))
			{
				OnLimitReached?.Invoke(this, EventArgs.Empty);
			}
		}

		public void AddAlter(IAlter alter)
		{
			alters.Add(alter);
		}

		internal void ChangeTargeters(int change)
		{
			bool wasTargeted = IsTargeted;
			// The count is held at zero or more, so extra removals cannot leave it negative.
			targeters = Mathf.Max(0, targeters + change);
			if (wasTargeted != IsTargeted)
			{
				OnTargetedStatusChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public override void Reset()
		{
			alters.Clear();
			// The alters are cleared first, so the refill uses the unaltered maximum.
			amount = MaximumAmount;
		}

		protected void ClearEvents()
		{
			OnReceived = null;
			OnLimitReached = null;
			OnTargetedStatusChanged = null;
		}
	}
}
