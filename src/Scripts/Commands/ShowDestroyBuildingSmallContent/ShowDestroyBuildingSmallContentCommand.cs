/*
 * Zenject signal carrying the building slot whose building may be destroyed.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowDestroyBuildingSmallContentCommand : Signal<ShowDestroyBuildingSmallContentCommand, BuildingSlot> { }
}
