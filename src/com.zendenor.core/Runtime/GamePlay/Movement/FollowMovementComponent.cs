namespace Zendenor
{
	using UnityEngine;

	/** A part of an item that follows the item's movement: it faces the item's heading, or the item's attack target while look-at is on **/
	public class FollowMovementComponent : MonoBehaviour
	{
		private bool lookAtTarget;
		private IOffensiveComponent offensiveComponent;

		public void UpdateLookAt(bool lookAtTarget)
		{
			this.lookAtTarget = lookAtTarget;
		}

		private void LateUpdate()
		{
			if (offensiveComponent == null)
			{
				offensiveComponent = GetComponentInParent<IOffensiveComponent>();
			}
			IReceiverComponent target = lookAtTarget && offensiveComponent != null ? offensiveComponent.Target : null;
			Vector3 toTarget = target != null ? target.gameObject.transform.position - transform.position : Vector3.zero;
			toTarget.y = 0f;
			if (toTarget.sqrMagnitude > 0f)
			{
				transform.rotation = Quaternion.LookRotation(toTarget);
			}
			else
			{
				transform.localRotation = Quaternion.identity;
			}
		}
	}
}
