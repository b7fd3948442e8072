/*
 * Parameterless Zenject signal that opens the building list content.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowBuildingListPopupCommand : Signal<ShowBuildingListPopupCommand> { }
}
