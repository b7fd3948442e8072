/*
 * Zenject signal carrying the building slot for the assign-hero panel.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowAssignHeroPanelCommand : Signal<ShowAssignHeroPanelCommand, BuildingSlot> { }
}
