/*
 * Initialises the destroy-building content with the slot and shows it. The title is formatted with
 * the localized name of the slot's building, so the slot must hold a building.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowDestroyBuildingSmallContentCommandHandler
	{
		[Inject] private PopupManager manager;
		[Inject] private DestroyBuildingSmallContent destroyBuildingSmallContent;

		public void Execute(BuildingSlot buildingSlot)
		{
			destroyBuildingSmallContent.Init(buildingSlot);
			manager.Show(destroyBuildingSmallContent.GetType(), string.Format("RC_GENERAL_PANEL_084".ToLocalizedString(), buildingSlot.BuildingVO.Name.ToLocalizedString()), true);
		}
	}
}
