/*
 * Unwraps the league id from its Ref wrapper and passes it, with the unchanged entry list, to
 * Refresh on the leaderboard panel content.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zenject;
	using Zendenor;

	public class RefreshLeaderboardPanelCommandHandler
	{
		[Inject] private LeaderboardPanelContent leaderboardPanelContent;
		[Inject] private PopupManager manager;
		[Inject] private IAnalyticsManager analyticsManager;
		

		public void Execute(IList<LeaderboardEntryVO> data, Ref<int> leagueId)
		{
			leaderboardPanelContent.Refresh(data, leagueId.Value);
		}
	}
}
