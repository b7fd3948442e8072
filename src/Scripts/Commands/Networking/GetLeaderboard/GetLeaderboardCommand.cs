/*
 * Service signal carrying a LeaderboardRequestVO to the current leaderboard handler.
 */
namespace BriroTia
{
	using Zenject;

	public class GetLeaderboardCommand : BaseServiceSignal<GetLeaderboardCommand, LeaderboardRequestVO> { }
}
