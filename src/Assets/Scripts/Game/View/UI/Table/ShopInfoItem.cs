using System;
using UnityEngine;
using Zenject;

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

        public class Factory : Factory<ShopInfoItem>
        { }
    }
}
