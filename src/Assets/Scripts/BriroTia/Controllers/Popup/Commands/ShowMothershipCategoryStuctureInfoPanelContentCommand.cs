/*
 * Zenject signal carrying the structure level data shown in the mothership category structure info
 * panel.
 */
using Zenject;

namespace BriroTia
{
    public class ShowMothershipCategoryStuctureInfoPanelContentCommand : Signal<ShowMothershipCategoryStuctureInfoPanelContentCommand, MothershipStructureLevelVO> { }
}
