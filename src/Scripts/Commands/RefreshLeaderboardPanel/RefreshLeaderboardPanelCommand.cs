/*
 * Zenject signal carrying leaderboard entries and a wrapped league id.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zenject;

	public class RefreshLeaderboardPanelCommand : Signal<RefreshLeaderboardPanelCommand, IList<LeaderboardEntryVO>, Ref<int>> { }
}
