/*
 * Opens the building list fullscreen content by its type under a localized title, without
 * initialising it first.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowBuildingListPopupCommandHandler
	{
		[Inject] private PopupManager manager;
		[Inject] private BuildingListFullScreenContent buildingListPopupContent;

		public void Execute()
		{
			manager.Show(buildingListPopupContent.GetType(), "RC_GENERAL_PANEL_071".ToLocalizedString(), true);
		}
	}
}
