/*
 * Calls the GetLeaderboard service and passes the returned entry list to the last-week refresh
 * command. The screen block is released before the refresh fires on success, and after the base
 * failure handling on failure.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using Zenject;

	public class GetLastWeekLeaderboardCommandHandler : BaseServiceCommandHandler<LeaderboardRequestVOSerializer, LeaderboardRequestVO, LeaderboardResponseVOSerializer, LeaderboardResponseVO>
	{
		[Inject] private RefreshLastWeekLeaderboardCommand refreshLastWeekLeaderboardCommand;
		[Inject] private UISignal.BlockScreenSignal blockScreenSignalTrigger;

		public GetLastWeekLeaderboardCommandHandler()
		{
			serviceId = "GetLeaderboard";
		}

		protected override void DoSuccess(LeaderboardResponseVO data)
		{
			blockScreenSignalTrigger.Fire(false);

			refreshLastWeekLeaderboardCommand.Fire(data.ListLeaderboardEntryVO);
		}
		protected override void DoFail(IDictionary<string, string> errors)
		{
			base.DoFail(errors);
			blockScreenSignalTrigger.Fire(false);
		}
	}
}
