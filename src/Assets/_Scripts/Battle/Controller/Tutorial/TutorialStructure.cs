/*
 * A component that holds a tag string and a position vector named ForcePosition.
 */
using UnityEngine;

namespace BriroTia
{
	public class TutorialStructure : MonoBehaviour
	{
		public string Tag;
		public Vector3 ForcePosition;
	}
}
