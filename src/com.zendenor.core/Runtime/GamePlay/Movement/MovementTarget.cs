namespace Zendenor
{
	using UnityEngine;

	/** Where a movement goes: a fixed point, or a transform followed while it moves (and its last place once it is gone) **/
	public class MovementTarget
	{
		private readonly Transform transform;
		private Vector3 position;

		public MovementTarget(Vector3 position)
		{
			this.position = position;
		}

		public MovementTarget(Transform transform)
		{
			this.transform = transform;
			position = transform.position;
		}

		public Vector3 Position
		{
			get
			{
				if (transform != null)
				{
					position = transform.position;
				}
				return position;
			}
		}
	}
}
