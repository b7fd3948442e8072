/*
 * References to a layout's text, raw image icon, dismiss button object and animator, held for
 * other code.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BriroTia
{
    public class TutorialLayoutView : MonoBehaviour
    {
        public RagnaUIText Text;
        public RawImage Icon;
        public GameObject DismissButton;
        public Animator Animator;
    }
}
