/*
 * In Start, fills a sibling TextMesh with the Language.Get result for LocalizationKey, and leaves
 * the text unchanged when the key is empty.
 */
using UnityEngine;

namespace BriroTia
{
    public class RagnaText : MonoBehaviour
	{
        public string LocalizationKey;

		TextMesh TextLabel;

        // Use this for initialization
        void Start()
        {
			TextLabel = GetComponent<TextMesh>();
			Refresh();
        }


		private void Refresh()
        {
			if (LocalizationKey != string.Empty)
            {
	            TextLabel.text = Language.Get(LocalizationKey);
            }
        }

    }
}
