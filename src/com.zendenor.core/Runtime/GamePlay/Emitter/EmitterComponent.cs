/*
 * Runs the emission cycle in Update: emissionTime grows each frame, the emission reaches its
 * target once Delay is passed, and at Rate the emission ends and either restarts or stops. Rate,
 * Delay and the channel amounts pass through the alter list each time they are read, so alters
 * take effect mid-emission. The Target setter keeps the targeter counts of ReceiverComponent
 * receivers in step. Reset stops the emitter, releases the target and drops every alter.
 */
namespace Zendenor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Zendenor.GamePlay.Components;

	/**
	 * Base emitter: once started, each emission starts, is applied to the target Delay seconds later and ends Rate seconds after its start;
	 * an Auto emitter starts the next one until it is stopped. Amounts, rate and delay are changed by the alters put on it.
	 */
	public class EmitterComponent : BaseItemComponent, IEmitterComponent
	{
		[SerializeField]
		private float rate = 1f;

		[SerializeField]
		private float delay;

		[SerializeField]
		private bool auto;

		[SerializeField]
		private List<float> amounts = new List<float> { 0f };

		[SerializeField]
		private TagFilter tagFilter = new TagFilter();

		private readonly AlterList alters = new AlterList();
		private IReceiverComponent target;
		private float emissionTime;
		private bool emissionApplied;

		/// <summary>
		/// Counts applied emissions since the last Reset, and is cleared nowhere else here.
		/// </summary>
		protected int currentEmissionAppliedCount;

		public event EventHandler OnEmitterStarted;
		public event EventHandler OnEmitterStopped;
		public event EventHandler OnEmissionStarted;
		public event EventHandler OnEmission;
		public event EventHandler<OnEmissionReceivedEventArgs> OnEmissionReceived;
		public event EventHandler OnEmissionCancelled;
		public event EventHandler OnEmissionEnded;
		public event EventHandler OnEmissionRateChanged;

		public virtual IReceiverComponent Target
		{
			get { return target; }
			set
			{
				// Re-setting the same target returns early so its targeter count is not changed
				// twice.
				if (target == value)
				{
					return;
				}
				ReceiverComponent previous = target as ReceiverComponent;
				target = value;
				// The old receiver loses a targeter before the new one gains one. Receivers that
				// are not ReceiverComponent get no count.
				if (previous != null)
				{
					previous.ChangeTargeters(-1);
				}
				if (value is ReceiverComponent)
				{
					((ReceiverComponent)value).ChangeTargeters(1);
				}
			}
		}

		public TagFilter TagFilter
		{
			get { return tagFilter; }
		}

		public IList<int> Channels
		{
			get
			{
				List<int> channels = new List<int>();
				// One channel per amount entry: three amounts give channels 0, 1 and 2.
				for (int i = 0; i < amounts.Count; i++)
				{
					channels.Add(i);
				}
				return channels;
			}
		}

		public float Rate
		{
			get { return ComputeAlters(AlterProperty.AttackRate, rate); }
			set
			{
				rate = value;
				RaiseOnEmissionRateChangedEvent();
			}
		}

		public float Delay
		{
			get { return ComputeAlters(AlterProperty.Delay, delay); }
			set { delay = value; }
		}

		public bool Auto
		{
			get { return auto; }
			set { auto = value; }
		}

		public bool IsPlaying { get; private set; }

		public float GetAmount(int channel)
		{
			// A channel past the list yields 0 instead of failing. Otherwise the stored amount
			// goes through the alters of that channel.
			return channel < amounts.Count ? ComputeAlters(AlterProperty.Channels, amounts[channel], channel) : 0f;
		}

		public void SetAmount(int channel, float amount)
		{
			// The list is padded with zeros. With one amount, SetAmount(3, 5) gives [a, 0, 0, 5].
			while (amounts.Count <= channel)
			{
				amounts.Add(0f);
			}
			amounts[channel] = amount;
		}

		public void Emit()
		{
			// Emit while already playing or while inactive does nothing, so it cannot restart a
			// running emission.
			if (IsActive && !IsPlaying)
			{
				IsPlaying = true;
				OnEmitterStarted?.Invoke(this, EventArgs.Empty);
				StartEmission();
			}
		}

		public void Stop()
		{
			if (IsPlaying)
			{
				IsPlaying = false;
				OnEmitterStopped?.Invoke(this, EventArgs.Empty);
			}
		}

		public void AddAlter(IAlter alter)
		{
			alters.Add(alter);
			// Only attack-rate alters raise the rate-changed event; delay and channel alters
			// change values silently.
			if (alter.Property == AlterProperty.AttackRate)
			{
				RaiseOnEmissionRateChangedEvent();
			}
		}

		public void RemoveAlter(IAlter alter)
		{
			if (alters.Remove(alter) && alter.Property == AlterProperty.AttackRate)
			{
				RaiseOnEmissionRateChangedEvent();
			}
		}

		public void RemoveAllAlters(AlterProperty property, int channel)
		{
			// No rate-changed event is raised here, even for AttackRate.
			alters.RemoveAll(property, channel);
		}

		public override void Reset()
		{
			Stop();
			Target = null;
			alters.Clear();
			currentEmissionAppliedCount = 0;
		}

		protected float ComputeAlters(AlterProperty property, float value, int channel = -1)
		{
			return alters.Compute(property, value, channel);
		}

		private void Update()
		{
			if (!IsPlaying)
			{
				return;
			}
			emissionTime += Time.deltaTime;
			if (!emissionApplied && emissionTime >= Delay)
			{
				emissionApplied = true;
				EmitToTarget();
			}
			// IsPlaying is checked again because EmitToTarget may have stopped the emitter when
			// the target was gone.
			if (IsPlaying && emissionApplied && emissionTime >= Rate)
			{
				// When Rate equals Delay, EmitToTarget has already raised the end, so it is not
				// raised twice. With Rate 1 and Delay 0.3, the emission is applied at 0.3 and ends
				// at 1.
				if (Rate != Delay)
				{
					RaiseOnEmissionEndedEvent();
				}
				if (Auto)
				{
					// The next emission starts in the same frame, and any time beyond Rate is
					// dropped because emissionTime restarts at 0.
					StartEmission();
				}
				else
				{
					Stop();
				}
			}
		}

		private void StartEmission()
		{
			emissionTime = 0f;
			emissionApplied = false;
			OnEmissionStarted?.Invoke(this, EventArgs.Empty);
		}

		/** Applies the emission to the target, or cancels it and stops if the target is gone **/
		protected virtual void EmitToTarget()
		{
			IReceiverComponent receiver = Target;
			// Casting to UnityEngine.Object uses Unity's null test, so a destroyed receiver counts
			// as gone even though the reference is set.
			if (receiver == null || (receiver is UnityEngine.Object && (UnityEngine.Object)receiver == null) || !receiver.IsActive || !receiver.gameObject.activeInHierarchy)
			{
				OnEmissionCancelled?.Invoke(this, EventArgs.Empty);
				Stop();
				return;
			}
			currentEmissionAppliedCount++;
			// Single-target emissions always pass multiplier 1; the main receiver is also the only
			// one listed in the received event.
			receiver.Receive(this, 1f);
			RaiseOnEmissionEvent();
			RaiseOnEmissionReceivedEvent(this, receiver, new List<IReceiverComponent> { receiver });
			if (Rate == Delay)
			{
				RaiseOnEmissionEndedEvent();
			}
		}

		protected void RaiseOnEmissionEvent()
		{
			OnEmission?.Invoke(this, EventArgs.Empty);
		}

		protected void RaiseOnEmissionReceivedEvent(IEmitterComponent emitter, IReceiverComponent mainReceiver, IList<IReceiverComponent> receivers)
		{
			OnEmissionReceived?.Invoke(this, new OnEmissionReceivedEventArgs(emitter, mainReceiver, receivers));
		}

		protected void RaiseOnEmissionEndedEvent()
		{
			OnEmissionEnded?.Invoke(this, EventArgs.Empty);
		}

		private void RaiseOnEmissionRateChangedEvent()
		{
			OnEmissionRateChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
