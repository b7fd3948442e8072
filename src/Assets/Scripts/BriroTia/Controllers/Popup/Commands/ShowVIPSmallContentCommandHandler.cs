/*
 * Shows the VIP popup with the subscription product's localized price.
 */
using System.Linq;
using Zendenor;
using Zenject;

namespace BriroTia
{
    public class ShowVIPSmallContentCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        VIPSmallContent vipSmallContent;
        [Inject]
        IProductShopManager productShopManager;

        public void Execute()
        {
            // Single throws when the shop holds no subscription product or more than one, so
            // exactly one entry of that type must exist.
            var subscriptionProduct = productShopManager.ProductList.Single(o => o.Value.ProductType == ProductVO.Type.Subscription).Value;
            vipSmallContent.Init(subscriptionProduct.LocalizedCost);
            manager.Show(vipSmallContent.GetType(), "RC_GENERAL_PANEL_354".ToLocalizedString());
        }
    }
}
