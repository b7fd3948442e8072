/*
 * Fills the category structure info panel with a structure's level data, then shows it under a
 * title built from that data.
 */
using Zenject;
namespace BriroTia
{
    public class ShowMothershipCategoryStuctureInfoPanelContentCommandHandler
    {

        [Inject]
        PopupManager manager;
        [Inject]
        MothershipCategoryStuctureInfoPanelContent mothershipCategoryStuctureInfoPanelContent;

        public void Execute(MothershipStructureLevelVO mothershipLevelVO)
        {
			mothershipCategoryStuctureInfoPanelContent.Init(mothershipLevelVO);

            // The localized structure name and a second localized string are joined with a space
            // first, and Format then runs on the joined string, so a placeholder in either part is
            // filled with the level. For example, a level-3 structure fills the placeholder with
            // 3.
            manager.Show(mothershipCategoryStuctureInfoPanelContent.GetType(),
                         (mothershipLevelVO.StructureTemplate.Name.ToLocalizedString() + " " +
                          "RC_GENERAL_UI_002".ToLocalizedString()).Format(mothershipLevelVO.Level));
        }
    }
}
