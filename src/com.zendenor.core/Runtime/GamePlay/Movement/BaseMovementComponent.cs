/*
 * Move begins a movement and Unity's Update advances it each frame: StepMovement moves the item,
 * then HasArrived ends it with the completed and ended events, while Stop ends it with the ended
 * event only. Speed is the base speed passed through the MovementSpeed alters. Reset stops, drops
 * the target and clears the alters.
 */
namespace Zendenor
{
	using System;
	using UnityEngine;
	using Zendenor.GamePlay.Components;

	/** Movement in a straight line to the target at the (altered) speed; subclasses move by other means through the Begin/Step/Arrived steps **/
	public class BaseMovementComponent : BaseItemComponent, IMovementComponent
	{
		[SerializeField]
		private float speed = 1f;

		[SerializeField]
		protected float stoppingDistance = 0.1f;

		private readonly AlterList alters = new AlterList();

		public event EventHandler OnMovementStarted;
		public event EventHandler OnMovementEnded;
		public event EventHandler OnMovementCompleted;
		public event EventHandler OnMovementSpeedChanged;

		public MovementTarget Target { get; set; }

		public float Speed
		{
			// Channel -1 is asked, so of the MovementSpeed alters only those on channel -1 apply.
			get { return alters.Compute(AlterProperty.MovementSpeed, speed, -1); }
			set
			{
				speed = value;
				OnMovementSpeedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool IsMoving { get; private set; }

		public void Move()
		{
			if (!IsActive || Target == null)
			{
				return;
			}
			// BeginMovement runs on every call, even while already moving, so calling Move again
			// re-aims at a new target without raising the start event twice.
			BeginMovement();
			if (!IsMoving)
			{
				IsMoving = true;
				OnMovementStarted?.Invoke(this, EventArgs.Empty);
			}
		}

		public void Stop()
		{
			if (IsMoving)
			{
				IsMoving = false;
				OnMovementEnded?.Invoke(this, EventArgs.Empty);
			}
		}

		public void AddAlter(IAlter alter)
		{
			alters.Add(alter);
			if (alter.Property == AlterProperty.MovementSpeed)
			{
				OnMovementSpeedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void RemoveAlter(IAlter alter)
		{
			if (alters.Remove(alter) && alter.Property == AlterProperty.MovementSpeed)
			{
				OnMovementSpeedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public override void Reset()
		{
			Stop();
			Target = null;
			alters.Clear();
		}

		private void Update()
		{
			if (!IsMoving)
			{
				return;
			}
			if (Target == null)
			{
				Stop();
				return;
			}
			StepMovement(Time.deltaTime);
			// IsMoving is checked again because an overriding StepMovement may have called Stop.
			if (IsMoving && HasArrived())
			{
				IsMoving = false;
				OnMovementCompleted?.Invoke(this, EventArgs.Empty);
				OnMovementEnded?.Invoke(this, EventArgs.Empty);
			}
		}

		protected virtual void BeginMovement()
		{
			FaceTarget();
		}

		protected virtual void StepMovement(float deltaTime)
		{
			Vector3 toTarget = Target.Position - transform.position;
			float step = Speed * deltaTime;
			// The step is capped at the target: at speed 2 and a 0.016 s frame the step is 0.032,
			// so a target 0.02 away is reached exactly, not overshot.
			transform.position = step >= toTarget.magnitude ? Target.Position : transform.position + toTarget.normalized * step;
			FaceTarget();
		}

		protected virtual bool HasArrived()
		{
			return Vector3.Distance(transform.position, Target.Position) <= stoppingDistance;
		}

		private void FaceTarget()
		{
			Vector3 toTarget = Target.Position - transform.position;
			if (toTarget.sqrMagnitude > 0f)
			{
				transform.rotation = Quaternion.LookRotation(toTarget);
			}
		}
	}
}
