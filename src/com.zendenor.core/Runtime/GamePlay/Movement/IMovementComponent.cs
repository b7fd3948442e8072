namespace Zendenor
{
	using System;

	/** Moves its item to its target at its speed: started by Move, ended when stopped or completed when the target is reached **/
	public interface IMovementComponent : IItemComponent
	{
		event EventHandler OnMovementStarted;
		event EventHandler OnMovementEnded;
		event EventHandler OnMovementCompleted;
		event EventHandler OnMovementSpeedChanged;

		MovementTarget Target { get; set; }
		float Speed { get; set; }
		bool IsMoving { get; }

		void Move();
		void Stop();
		void AddAlter(IAlter alter);
		void RemoveAlter(IAlter alter);
	}
}
