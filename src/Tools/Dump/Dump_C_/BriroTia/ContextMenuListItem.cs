/*
 * Click runs whatever OnClick action the owning menu assigned and does nothing when none is set;
 * SetInteractable only toggles the wrapped button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BriroTia
{
    public class ContextMenuListItem : MonoBehaviour
    {
        [SerializeField] Image image;
        [SerializeField] Button button;
        public Action OnClick;

        public void Click()
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }

        public void SetInteractable(bool isInteractable)
        {
            button.interactable = isInteractable;
        }
    }
}
