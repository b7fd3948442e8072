namespace Zendenor
{
	using UnityEngine;

	/** Where a movement goes: a fixed point, or a transform followed while it moves **/
	public class MovementTarget
	{
		private readonly Transform transform;
		private readonly Vector3 position;

		public MovementTarget(Vector3 position)
		{
			this.position = position;
		}

		public MovementTarget(Transform transform)
		{
			this.transform = transform;
		}

		public Vector3 Position
		{
			get { return transform != null ? transform.position : position; }
		}
	}
}
