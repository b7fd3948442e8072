/*
 * Shows the rewards inbox panel under a localized title, with no setup of the content beforehand.
 */
using Zenject;

namespace BriroTia
{
    public class ShowRewardsInboxPanelCommandHandler
    {
        [Inject]
        RewardsInboxPanelContent content;
        [Inject]
        PopupManager manager;

        public void Execute()
        {
            manager.Show(content.GetType(), "RC_GENERAL_PANEL_242".ToLocalizedString());
        }
    }
}
