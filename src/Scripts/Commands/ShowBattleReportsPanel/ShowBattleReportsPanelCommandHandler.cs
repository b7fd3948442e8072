/*
 * Fills the battle reports content with the given list, then opens it through the popup manager
 * under a localized title.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zenject;

	public class ShowBattleReportsPanelCommandHandler
	{
		[Inject] private BattleReportsPanelContent content;
		[Inject] private PopupManager manager;

		public void Execute(IList<BattleReportVO> list)
		{
			content.Init(list);
			string title = "RC_GENERAL_PANEL_056".ToLocalizedString();
			manager.Show(content.GetType(), title, true);
		}
	}
}
