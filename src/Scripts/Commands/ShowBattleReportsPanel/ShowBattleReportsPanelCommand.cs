/*
 * Zenject signal carrying the list of battle reports to display.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zenject;

	public class ShowBattleReportsPanelCommand : Signal<ShowBattleReportsPanelCommand, IList<BattleReportVO>> { }
}
