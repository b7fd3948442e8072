/*
 * Shows the worker-busy popup. The title depends on whether a cost was supplied, and the content
 * receives the time, the cost reduced by the player's current resources, and both callbacks.
 */
using UISignal;
using Zenject;

namespace BriroTia
{
    public class ShowWorkerBusySmallCommandHandler
    {
        [Inject]
        WorkerBusySmallContent content;
        [Inject]
        ResourcesModel<ResourcesVO> resourcesModel;
        [Inject]
        DisplayMessageSignal displayMessageSignal;
        [Inject]
        PopupManager manager;

        public void Execute(Ref<int> time, ResourcesVO originalCost, System.Action positiveAction, System.Action negativeAction)
        {
            string title = string.Empty;
            // A non-null cost selects the same title key as the speed-up popup; a null cost
            // selects a different one.
            if (originalCost != null)
            {
                title = "RC_GENERAL_PANEL_257".ToLocalizedString();
            }
            else
            {
                title = "RC_GENERAL_PANEL_265".ToLocalizedString();
            }
            // The amount passed on is computed by ResourcesVO's subtraction operator, cost minus
            // the resources the player holds now, rather than the raw cost.
            content.Init(time, originalCost - resourcesModel.Resources.Value, positiveAction, negativeAction);

            manager.Show(content.GetType(), title);
        }
    }
}
