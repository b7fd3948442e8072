/*
 * Shows one shop pack with its name, localized price, first reward amount, VIP icon, icon and
 * ribbon, and reports clicks through the Click callback with the pack's ProductVO. The VIP icon
 * follows the VIP mode signal. The listener is added in the injected Constructor and removed in
 * OnDestroy, which also drops Click. Init takes the icon and ribbon from the ShopData pack whose
 * Id matches the product.
 */
using System;
using Zendenor;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class PackInfoItem : MonoBehaviour
    {
        [Inject] GameDataModel           gameDataModel;
        [Inject] PlayerModel             playerModel;
        [Inject] UISignal.SetVIPModeSignal setVIPModeSignal;
        [Inject] GlobalResourcesManager globalResources;

        public Action<ProductVO> Click;


        [SerializeField] private RagnaUIText priceLabel;
        [SerializeField] private RagnaUIText amountLabel;
        [SerializeField] private RagnaUIText itemNameLabel;
        [SerializeField] private RagnaUIText ribbonText;

        [SerializeField] private RawImage icon;
        [SerializeField] private GameObject  vipIcon;
        [SerializeField] private Image       ribbon;

        [SerializeField] private Sprite[] ribbonSprites;

        private ProductVO vo;

        [Inject]
        private void Constructor()
        {
            // Zenject calls inject methods after it has filled the injected fields, so the signal
            // is already set here.
            setVIPModeSignal.AddListener(UpdateVIPIcon);
        }

        private void OnDestroy()
        {
            Click = null;
            setVIPModeSignal.RemoveListener(UpdateVIPIcon);
        }

        private void UpdateVIPIcon(Ref<bool> isActive)
        {
            vipIcon.SetActive(isActive);
        }

        public void Init(ProductVO vo, Transform offerParent)
        {
            this.vo = vo;

            itemNameLabel.text = vo.Name.ToLocalizedString();
            priceLabel.text = vo.LocalizedCost;
            // Shows the first reward, or 0 when the list is null or empty.
            amountLabel.text = vo.Rewards != null && vo.Rewards.Count > 0 ? vo.Rewards[0].ToFormattedPrice() : 0.ToFormattedPrice();
            UpdateVIPIcon(playerModel.IsVIP());

            // The loop does not stop at a match, so with duplicate Ids the last match wins. With
            // no match, the icon and ribbon keep whatever they showed before.
            for (int i = 0; i < gameDataModel.ShopData.Packs.Count; i++)
            {
                var packsData = gameDataModel.ShopData.Packs[i];
                if (packsData.Id == vo.Id)
                {
                    icon.texture = globalResources.GetResourceById<Texture2D>(packsData.IconId);
                    
                    // BestOffer shows the ribbon with sprite 0 and MostPopular with sprite 1; any
                    // other type hides it.
                    switch (packsData.ShopOfferType)
                    {
                        case ShopOfferType.BestOffer:
                            ribbon.gameObject.SetActive(true);
                            ribbon.sprite = ribbonSprites[0];
                            ribbonText.text = "RC_GENERAL_PANEL_322".ToLocalizedString();
                            break;
                        case ShopOfferType.MostPopular:
                            ribbon.gameObject.SetActive(true);
                            ribbon.sprite = ribbonSprites[1];
                            ribbonText.text = "RC_GENERAL_PANEL_321".ToLocalizedString();
                            break;
                        case ShopOfferType.Regular:
                        default:
                            ribbon.gameObject.SetActive(false);
                            break;
                    }
                }
            }
        }

        public void OnClick()
        {
            // Does nothing when no Click handler is set.
            if (Click != null)
                Click(vo);
        }

        public class Factory : Factory<PackInfoItem>
        { }
    }
}
