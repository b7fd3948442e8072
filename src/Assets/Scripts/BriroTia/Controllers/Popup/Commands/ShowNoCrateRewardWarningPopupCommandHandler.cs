/*
 * Shows the no-crate-reward warning. The caller's positive and negative callbacks are stored in
 * the content first, and the popup is shown with a localized title.
 */
using Zenject;

namespace BriroTia
{
    public class ShowNoCrateRewardWarningPopupCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        NoCrateRewardWarningSmallContent content;

        public void Execute(System.Action positiveAction, System.Action negativeAction)
        {
            content.Init(positiveAction, negativeAction);

            string title = "RC_GENERAL_PANEL_249".ToLocalizedString();
            manager.Show(content.GetType(), title);
        }
    }
}
