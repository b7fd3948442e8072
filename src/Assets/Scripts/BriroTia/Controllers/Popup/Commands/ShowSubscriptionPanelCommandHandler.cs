/*
 * Initialises the subscription panel content, then shows it with a localized title, the same title
 * key used by the VIP popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowSubscriptionPanelCommandHandler
    {
        [Inject]
        SubscriptionPanelContent content;
        [Inject]
        PopupManager manager;

        public void Execute()
        {
            content.Init();
            manager.Show(content.GetType(), "RC_GENERAL_PANEL_354".ToLocalizedString());
        }
    }
}
