/*
 * Initialises the hero info content, then shows it with a title formatted from the localized hero
 * name and the player hero's level.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowHeroInfoCommandHandler
	{
		[Inject] private PopupManager manager;
		[Inject] HeroInfoPanelContent heroInfoPanelContent;

		public void Execute(UserHeroVO vo)
		{
			heroInfoPanelContent.Init(vo);
			string title = string.Format("RC_GENERAL_PANEL_068".ToLocalizedString(), vo.HeroVO.Name.ToLocalizedString(), vo.Level);
			manager.Show(heroInfoPanelContent.GetType(), title, true);
		}
	}
}
