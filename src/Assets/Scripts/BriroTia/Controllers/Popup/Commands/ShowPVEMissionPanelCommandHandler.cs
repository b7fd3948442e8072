/*
 * Shows the mission panel for a PVE mission or for an operation, titled with that item's localized
 * name.
 */
using Zenject;

namespace BriroTia
{
    public class ShowPVEMissionPanelCommandHandler
    {
        [Inject]
        PVEMissionPanelContent content;
        [Inject]
        PopupManager manager;

        public void Execute(PVEMissionVO pveMission, OperationVO operation)
        {
			// The mission is checked first, so when both arguments are set the operation is
			// ignored. When both are null, nothing is shown.
			if (pveMission != null)
			{
                content.Init(pveMission);
                manager.Show(content.GetType(), pveMission.Name.ToLocalizedString());
			}
			else if (operation != null)
			{
                content.Init(operation);
                manager.Show(content.GetType(), operation.Name.ToLocalizedString());
			}
        }
    }
}
