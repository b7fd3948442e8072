/*
 * A component that holds one tag string, set in the inspector.
 */
using UnityEngine;

namespace BriroTia
{
	public class TutorialUITag : MonoBehaviour
	{
		public string Tag;
	}
}
