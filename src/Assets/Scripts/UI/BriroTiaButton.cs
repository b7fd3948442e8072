/*
 * A Unity UI Button that carries a free-form Tag string, and whose SetButtonState turns its
 * interactable flag on or off.
 */
using UnityEngine.UI;

namespace BriroTia
{
    public class BriroTiaButton : Button
    {
        public string Tag;

        public void SetButtonState(bool isInteractable)
        {
            interactable = isInteractable;
        }
    }
}
