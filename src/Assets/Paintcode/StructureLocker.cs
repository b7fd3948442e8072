/*
 * Exposes a serialized transform for read-only access.
 */
using UnityEngine;

namespace BriroTia
{
	public class StructureLocker : MonoBehaviour
	{
		[SerializeField]
		private Transform topLocker;

		public Transform TopLocker
		{
			get
			{
				return topLocker;
			}
		}
	}
}
