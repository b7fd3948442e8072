/*
 * Shows a tooltip bubble at a world position, optionally setting its label text first, and hides
 * it by deactivating its GameObject.
 */
using UnityEngine;

namespace BriroTia
{
	public class Tooltip : MonoBehaviour
	{
		[SerializeField]
		private RectTransform bubble;

		[SerializeField]
		private RagnaUIText label;

		public void Show(string text, Ref<Vector3> position)
		{
			label.text = text;
			Show(position.Value);
		}

		public void Show(Vector3 position)
		{
			gameObject.SetActive(true);
			bubble.position = position;
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
