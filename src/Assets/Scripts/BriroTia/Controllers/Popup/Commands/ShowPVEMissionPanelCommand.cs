/*
 * Zenject signal carrying either a PVE mission or an operation for the mission panel.
 */
using Zenject;

namespace BriroTia
{
    public class ShowPVEMissionPanelCommand : Signal<ShowPVEMissionPanelCommand, PVEMissionVO, OperationVO>
    {

    }
}
