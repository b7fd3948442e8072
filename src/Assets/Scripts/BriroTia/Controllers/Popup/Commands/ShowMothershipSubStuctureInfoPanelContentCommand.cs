/*
 * Zenject signal carrying structure level data for the mothership sub-structure info panel.
 */
using Zenject;

namespace BriroTia
{
    public class ShowMothershipSubStuctureInfoPanelContentCommand : 
		Signal<ShowMothershipSubStuctureInfoPanelContentCommand, MothershipStructureLevelVO> 
	{ }
}
