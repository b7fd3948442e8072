/*
 * Moves this object to a random entry of positions, waits a random time between the two bounds,
 * and repeats while the coroutine runs.
 */
namespace RagneCycle
{
	using UnityEngine;
	using System.Collections;

	public class IdleTarget : MonoBehaviour
	{
		public Vector3[] positions;
		public float minRotateTime = 5;
		public float maxRotateTime = 10;

		void Start()
		{
			StartCoroutine(ChangePositionCoroutine());
		}

		IEnumerator ChangePositionCoroutine()
		{
			while (true)
			{
				// positions must not be empty, since an empty array still yields index 0.
				transform.localPosition = positions[Random.Range(0, positions.Length)];

				float time = Random.Range(minRotateTime, maxRotateTime);

				yield return new WaitForSeconds(time);
			}
		}
	}
}
