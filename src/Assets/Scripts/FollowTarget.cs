/*
 * Copies the target's position after Update each frame; with no target, the object is sent to
 * 10000 on every axis unless stayOnNullTarget is set.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
	public Transform target;

	[SerializeField]
	bool stayOnNullTarget;

	void LateUpdate() {
		if (this.target != null) {
			this.transform.position = target.position;
		}
		else {
			if (!this.stayOnNullTarget) {
				this.transform.position = Vector3.one * 10000f;
			}
		}
	}
}
