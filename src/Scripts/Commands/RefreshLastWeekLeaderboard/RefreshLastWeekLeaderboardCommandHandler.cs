/*
 * Forwards the received leaderboard entries unchanged to the Refresh method of the last-week
 * leaderboard panel content.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zenject;
	using Zendenor;

	public class RefreshLastWeekLeaderboardCommandHandler
	{
		[Inject] private LastWeekLeaderboardPanelContent lastWeekLeaderboardPanelContent;
		[Inject] private PopupManager manager;
		[Inject] private IAnalyticsManager analyticsManager;
		

		public void Execute(IList<LeaderboardEntryVO> data)
		{
			lastWeekLeaderboardPanelContent.Refresh(data);
		}
	}
}
