/*
 * Turns this object each frame so its forward axis points at the cam transform.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
	public Transform cam;

	void Update ()
	{
		transform.LookAt (cam);
	}
}
