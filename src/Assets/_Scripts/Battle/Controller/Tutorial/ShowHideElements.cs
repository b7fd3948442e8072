/*
 * Shows or hides every object in the serialized elements array at once. Each call sets all of them
 * to the same active state.
 */
using UnityEngine;

namespace BriroTia
{
	public class ShowHideElements : MonoBehaviour
	{
		[SerializeField] private GameObject[] elements;

		public void ShowObjects()
		{
			SetActive(true);
		}

		public void HideObjects()
		{
			SetActive(false);
		}

		private void SetActive(bool active)
		{
			foreach (GameObject element in elements)
			{
				element.SetActive(active);
			}
		}
	}
}
