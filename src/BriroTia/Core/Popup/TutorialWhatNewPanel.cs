/*
 * A popup with localized text and an icon. Init translates the key through Language.Get and sets
 * the texture, and Show activates the panel. The OK handler hides the panel before firing the
 * close signal, so listeners see it already closed.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class TutorialWhatNewPanel : MonoBehaviour
    {
        [Inject] private TutorialSignal.CloseTutorialPopup closeTutorialPopup;

        [SerializeField] private RagnaUIText text;
        [SerializeField] private RawImage icon;

        public void Init(string textKey, Texture2D iconTexture)
        {
            text.text = Language.Get(textKey);
            icon.texture = iconTexture;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void OnOkClick()
        {
            gameObject.SetActive(false);
            closeTutorialPopup.Fire();
        }
    }
}
