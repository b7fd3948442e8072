/*
 * Calls the GetNewStandings service and forwards the full leaderboard response to the small
 * new-standings content. Failure falls through to the base handler's behaviour unchanged.
 */
namespace BriroTia
{
	using Zenject;

	public class GetNewStandingsCommandHandler : BaseServiceCommandHandler<LeaderboardRequestVOSerializer, LeaderboardRequestVO, LeaderboardResponseVOSerializer, LeaderboardResponseVO>
	{
		[Inject] private ShowNewStandingsSmallContentCommand showNewStandingsSmallContentCommand;

		public GetNewStandingsCommandHandler()
		{
			serviceId = "GetNewStandings";
		}

		protected override void DoSuccess(LeaderboardResponseVO data)
		{
			showNewStandingsSmallContentCommand.Fire(data);
		}
	}
}
