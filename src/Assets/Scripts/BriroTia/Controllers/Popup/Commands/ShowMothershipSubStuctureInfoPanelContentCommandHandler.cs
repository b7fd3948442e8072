/*
 * Shows the sub-structure info panel, adding it to an already open popup when there is one.
 */
using Zenject;
using System;

namespace BriroTia
{
    public class ShowMothershipSubStuctureInfoPanelContentCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject] 
        MothershipModel mothershipModel;
        [Inject]
        MothershipSubStuctureInfoPanelContent content;

        public void Execute(MothershipStructureLevelVO vo)
        {
			content.Init(vo);
	        


            // The header does not come from the structure itself. The template's PerkValue is
            // passed to the mothership model's GetCategory, and the localized Type of the returned
            // category is used.
            String header = mothershipModel.GetCategory(vo.StructureTemplate.PerkValue).Type.ToLocalizedString();
	
			if (manager.IsOpen) 
			{
				manager.AddContent(content.GetType(), header);
			}
			else 
			{
				manager.Show(content.GetType(), header);
			}
        }
    }
}
