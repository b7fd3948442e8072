/*
 * Zenject signal carrying the leaderboard entry list for the last-week panel.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zenject;

	public class RefreshLastWeekLeaderboardCommand : Signal<RefreshLastWeekLeaderboardCommand, IList<LeaderboardEntryVO>> { }
}
