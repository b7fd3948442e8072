/*
 * A component that holds one slot id, which can be set at run time.
 */
using UnityEngine;

namespace BriroTia
{
	public class TutorialBuilding : MonoBehaviour
	{
		public int SlotId { get; set; }
	}
}
