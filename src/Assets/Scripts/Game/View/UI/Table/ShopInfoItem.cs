/*
 * Calls the OnClick action from Click when one is set, and drops it when the object is destroyed.
 */
using System;
using UnityEngine;

namespace BriroTia
{
    public class ShopInfoItem : MonoBehaviour
    {
        public Action OnClick;

        public void Click()
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }

        private void OnDestroy()
        {
            OnClick = null;
        }
    }
}
