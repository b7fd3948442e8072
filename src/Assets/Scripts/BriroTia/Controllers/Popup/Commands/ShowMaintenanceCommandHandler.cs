/*
 * Shows the maintenance popup. The caller's message is set as the body text, the title comes from
 * a localized key, and the caller's Ref<bool> is passed through as the third Show argument, where
 * most handlers pass a literal false.
 */
using Zenject;

namespace BriroTia
{
    public class ShowMaintenanceCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        MaintenanceSmallContent maintenanceContent;

        public void Execute(string message, Ref<bool> close)
        {
            string title = "RC_GENERAL_PANEL_066".ToLocalizedString();

            maintenanceContent.SetText(message);
			manager.Show(maintenanceContent.GetType(), title, close);
        }

    }
}
