/*
 * Initialises the building info content, then shows it with a title built from the formatted level
 * text, followed by a space and the localized building name.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowColonyBuildingInfoPanelContentCommandHandler
	{
		[Inject] private PopupManager manager;
		[Inject] private ColonyBuildingInfoPanelContent colonyBuildingInfoPanelContent;
		public string TITLE_LOCALIZATION;

		public void Execute(BuildingVO buildingVO)
		{
			colonyBuildingInfoPanelContent.Init(buildingVO);
			string title = string.Format("RC_GENERAL_UI_002".ToLocalizedString(), buildingVO.Level) + " " + buildingVO.Name.ToLocalizedString();
			manager.Show(colonyBuildingInfoPanelContent.GetType(), title, true);
		}
	}
}
