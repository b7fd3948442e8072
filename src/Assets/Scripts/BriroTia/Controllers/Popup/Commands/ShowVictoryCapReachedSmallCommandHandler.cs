using Zenject;

namespace BriroTia
{
    public class ShowVictoryCapReachedSmallCommandHandler
    {
        [Inject]
        VictoryCapReachedSmallContent victoryCapReachedSmallContent;
        [Inject]
        PopupManager manager;

        public void Execute(System.Action positionAction)
        {
            victoryCapReachedSmallContent.Init(positionAction);

            manager.Show(victoryCapReachedSmallContent.GetType(), "RC_GENERAL_PANEL_326".ToLocalizedString());
        }
    }
}
