/*
 * Shows the structure info panel for one mothership structure. It picks a header from the
 * structure's level, then either adds the content to a popup that is already open or opens a new
 * popup with it.
 */
using Zenject;
using System;

namespace BriroTia
{
    public class ShowMothershipStuctureInfoPanelContentCommandHandler
    {
		[Inject]
		PopupManager manager;
		[Inject]
		MothershipStuctureInfoPanelContent mothershipStuctureInfoPanelContent;

		public void Execute(MothershipStructureLevelVO mothershipLevelVO)
		{
	        mothershipStuctureInfoPanelContent.Init(mothershipLevelVO);

	        // The header format depends on the level. A built structure (Level > 0) uses its own
	        // level, so level 4 gives "4". An unbuilt one (Level 0) uses a different key with
	        // Level + 1, so it shows "1", the level it would reach.
	        String header = (mothershipLevelVO.Level > 0) ?
	            "RC_GENERAL_PANEL_068".ToLocalizedString().Format(mothershipLevelVO.StructureTemplate.Name.ToLocalizedString(), "" + mothershipLevelVO.Level) :
				"RC_GENERAL_PANEL_192".ToLocalizedString().Format(mothershipLevelVO.StructureTemplate.Name.ToLocalizedString(), "" + (mothershipLevelVO.Level + 1));
	
			// When a popup is already open, the content is added to it instead of replacing it, so
			// the structure info appears inside the panel the player came from.
			if (manager.IsOpen) 
			{
				manager.AddContent(mothershipStuctureInfoPanelContent.GetType(), header);
			}
            else 
			{
                manager.Show(mothershipStuctureInfoPanelContent.GetType(), header);
			}
        }
    }
}
