/*
 * Service signal carrying a LeaderboardRequestVO to the last-week leaderboard handler.
 */
namespace BriroTia
{
	using Zenject;

	public class GetLastWeekLeaderboardCommand : BaseServiceSignal<GetLastWeekLeaderboardCommand, LeaderboardRequestVO> { }
}
