namespace BriroTia
{
	using Zenject;

	public class GetNewStandingsCommand : BaseServiceSignal<GetLeaderboardCommand, LeaderboardRequestVO> { }
}
