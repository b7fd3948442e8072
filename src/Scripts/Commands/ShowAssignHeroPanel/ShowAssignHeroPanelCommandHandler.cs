/*
 * Initialises the assign-hero content with the building slot, then shows it under a localized
 * title through the popup manager.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowAssignHeroPanelCommandHandler
	{
		[Inject] private PopupManager manager;
		[Inject] private AssignHeroPanelContent content;

		public void Execute(BuildingSlot slot)
		{
			string title = "RC_GENERAL_PANEL_278".ToLocalizedString();
			content.Init(slot);
			manager.Show(content.GetType(), title, true);
		}
	}
}
