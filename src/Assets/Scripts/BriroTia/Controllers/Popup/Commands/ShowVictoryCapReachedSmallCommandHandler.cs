/*
 * Shows the victory-cap-reached popup. The content keeps the caller's confirm callback, and the
 * popup is shown with a localized title.
 */
using Zenject;

namespace BriroTia
{
    public class ShowVictoryCapReachedSmallCommandHandler
    {
        [Inject]
        VictoryCapReachedSmallContent victoryCapReachedSmallContent;
        [Inject]
        PopupManager manager;

        public void Execute(System.Action positiveAction)
        {
            victoryCapReachedSmallContent.Init(positiveAction);

            manager.Show(victoryCapReachedSmallContent.GetType(), "RC_GENERAL_PANEL_326".ToLocalizedString());
        }
    }
}
