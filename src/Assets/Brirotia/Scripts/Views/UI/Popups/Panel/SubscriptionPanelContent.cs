/*
 * Shows the VIP subscription offer. Init finds the single subscription product, shows its
 * localized price, hides the purchase button when the player is already VIP and picks between the
 * info button and the support links from game config. A VIP-mode signal, subscribed at injection
 * and removed on destroy, keeps the purchase button in step afterwards. Purchases go through the
 * shop manager, whose callback closes the panel on success or shows the error message.
 */
namespace BriroTia
{
    using Zendenor;
    using UnityEngine;
    using System.Linq;
    using Zenject;

    public class SubscriptionPanelContent : BasePopupContent
    {
        [Inject]
        private ShowVIPSmallContentCommand showVIPSmallContentCommand;
        [Inject]
        private GameDataModel gameDataModel;

        [SerializeField]
        private RagnaUIText priceLabel;

        [SerializeField]
        private GameObject purchaseButton;

        [SerializeField]
        private GameObject infoButton;

        [SerializeField]
        private GameObject supportsButtonGroup;

        [Inject]
        private PlayerModel playerModel;

        [Inject]
        private IProductShopManager productShopManager;

        [Inject]
        private UISignal.HidePopupSignal hidePopupSignal;

        [Inject]
        private UISignal.DisplayMessageSignal displayMessageSignal;

        [Inject]
        private UISignal.SetVIPModeSignal setVIPModeSignal;

        /// <summary>
        /// Set only by Init, so PurchaseVIP needs Init to have run first.
        /// </summary>
        private ProductVO productVO;
        private string privacyLink = "https://gamestudio.example/privacy-policy/";
        private string termsLink = "https://gamestudio.example/terms-of-service/";

        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }

        [Inject]
        void InitByInject()
        {
            setVIPModeSignal += UpdateVIP;
        }

        void OnDestroy()
        {
            setVIPModeSignal -= UpdateVIP;
        }
        public void OnPrivacyClick()
        {
            Application.OpenURL(privacyLink);
        }

        public void OnTermsClick()
        {
            Application.OpenURL(termsLink);
        }

        public void Init()
        {           
            // Single throws if the shop lists no subscription product or more than one.
            productVO = productShopManager.ProductList.Single(o => o.Value.ProductType == ProductVO.Type.Subscription).Value;
            priceLabel.text = string.Format("RC_GENERAL_PANEL_373".ToLocalizedString(), productVO.LocalizedCost);

            UpdateVIP(playerModel.IsVIP());

            // The config flag shows either the info button or the support group, never both.
            infoButton.SetActive(gameDataModel.GameConfigs.ShowVipInfosButton);
            supportsButtonGroup.SetActive(!gameDataModel.GameConfigs.ShowVipInfosButton);
        }

        private void UpdateVIP(Ref<bool> IsVIP)
        {
            purchaseButton.SetActive(!IsVIP);
        }

        public void PurchaseVIP()
        {
            productShopManager.Purchase(productVO.Id, OnPurchaseResult);
        }

        public void OnInfoClick()
        {
            showVIPSmallContentCommand.Fire();
        }

        /// <summary>
        /// Success closes the Panel popup; a failure shows the result's message as a negative alert
        /// and leaves the panel open.
        /// </summary>
        private void OnPurchaseResult(ProductPurchaseResultVO result)
        {
            if (result.Success)
            {
                hidePopupSignal.Fire(Popup.Panel);
            }
            else
            {
                displayMessageSignal.Fire(result.Message, MessageType.Negative);
            }
        }
    }
}
