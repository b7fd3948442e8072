/*
 * Zenject signal carrying the building whose colony info panel should open.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowColonyBuildingInfoPanelContentCommand : Signal<ShowColonyBuildingInfoPanelContentCommand, BuildingVO> { }
}
