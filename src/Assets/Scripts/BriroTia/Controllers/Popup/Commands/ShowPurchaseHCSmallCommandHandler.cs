/*
 * Shows the small purchase popup for the given resources.
 */
using Zenject;

namespace BriroTia
{
    public class ShowPurchaseHCSmallCommandHandler
    {
        [Inject]
        PurchaseHCSmallContent purchaseHCSmallContent;
        [Inject]
        PopupManager manager;

        public void Execute(ResourcesVO vo)
        {
            purchaseHCSmallContent.Init(vo);

            // The title is one localized string formatted with a second localized string, in that
            // order.
            manager.Show(purchaseHCSmallContent.GetType(), "RC_GENERAL_PANEL_158".ToLocalizedString().Format("RC_GENERAL_UI_007".ToLocalizedString()));
        }
    }
}
