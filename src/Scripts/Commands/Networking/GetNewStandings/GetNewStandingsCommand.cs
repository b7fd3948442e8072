/*
 * Service signal carrying a LeaderboardRequestVO to the new standings handler.
 */
namespace BriroTia
{
	using Zenject;

	public class GetNewStandingsCommand : BaseServiceSignal<GetNewStandingsCommand, LeaderboardRequestVO> { }
}
