/*
 * On Awake, deactivates the game object this component is attached to.
 */
using UnityEngine;

public class iPhoneXRectTransformHelper : MonoBehaviour {
	void Awake() {
		ApplySafeArea();
	}

	void ApplySafeArea() {
		bool active = false;
		this.gameObject.SetActive(active);
	}
}
