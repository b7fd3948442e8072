/*
 * Shop entry for one crate. Init stores the crate and fills in its localized name, price and icon
 * texture. OnClick passes that same stored crate to the Click listener, so Init must come first.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System;

namespace BriroTia
{
    public class CrateInfoItem : MonoBehaviour
    {
        public class Factory : Zenject.Factory<CrateInfoItem> { }
        [Zenject.Inject] private GlobalResourcesManager globalResources;
        public Action<CrateVO> Click;

        [SerializeField] protected RagnaUIText itemName;
        [SerializeField] PriceComponent priceComponent;
        [SerializeField] RawImage icon;

        CrateVO vo;

        public void Init(CrateVO vo)
        {
            this.vo = vo;
            itemName.text = vo.Name.ToLocalizedString();
            priceComponent.SetPrice(vo.Cost, false, true, false);
            icon.texture = globalResources.GetResourceById<Texture2D>(vo.IconId);
        }

        public void OnClick() 
        {
            if (Click != null)
                Click(vo);
        }

        /// <summary>
        /// Clearing the listener when the object is destroyed drops this item's references to its
        /// handlers.
        /// </summary>
        private void OnDestroy() 
        {
            Click = null;
        }
    }
}
