/*
 * Zenject signal carrying the structure level data for the mothership structure info panel.
 */
using Zenject;

namespace BriroTia
{
    public class ShowMothershipStuctureInfoPanelContentCommand : Signal<ShowMothershipStuctureInfoPanelContentCommand, MothershipStructureLevelVO> { }
}
