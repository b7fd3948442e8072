/*
 * Offers a currency conversion for a cost, unless the cost exceeds the maximum resources, in which
 * case it shows a negative message instead. The content receives the cost minus the current
 * resources, plus both callbacks. The word inserted into the title depends on whether the cost
 * includes any Soft1.
 */
namespace BriroTia
{
	using System;
	using Zenject;

	public class ShowConvertResourcesSmallCommandHandler
	{
		[Inject] private ConvertResourcesSmallContent convertResourcesSmallContent;
		[Inject] private ResourcesModel<ResourcesVO> resourcesModel;
		[Inject] private UISignal.DisplayMessageSignal displayMessageSignal;
		[Inject] private PopupManager manager;

		public void Execute(ResourcesVO originalCost, Action positiveAction, Action negativeAction)
		{
			if(resourcesModel.IsOverMaxResources(originalCost))
			{
				displayMessageSignal.Fire("RC_NEGATIVE_ALERT_038".ToLocalizedString(), MessageType.Negative);
			}
			else
			{
				convertResourcesSmallContent.Init(originalCost - resourcesModel.Resources.Value, positiveAction, negativeAction);
				manager.Show(convertResourcesSmallContent.GetType(), string.Format("RC_GENERAL_PANEL_158".ToLocalizedString(), originalCost.Get(ResourceType.Soft1) > 0 ? "RC_GENERAL_UI_005".ToLocalizedString() : "RC_GENERAL_UI_006".ToLocalizedString()), true);
			}
		}
	}
}
