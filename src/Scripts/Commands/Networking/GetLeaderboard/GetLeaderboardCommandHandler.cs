/*
 * Calls the GetLeaderboard service, updates the player's trophy count from their own entry, and
 * hands the entries and the league id to the leaderboard panel refresh. The screen block is
 * released on both success and failure.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using Zenject;

	public class GetLeaderboardCommandHandler : BaseServiceCommandHandler<LeaderboardRequestVOSerializer, LeaderboardRequestVO, LeaderboardResponseVOSerializer, LeaderboardResponseVO>
	{
		[Inject] private RefreshLeaderboardPanelCommand refreshLeaderboardPanelCommand;
		[Inject] private UISignal.BlockScreenSignal blockScreenSignalTrigger;
		[Inject] private PlayerModel playerModel;

		public GetLeaderboardCommandHandler()
		{
			serviceId = "GetLeaderboard";
		}

		protected override void DoSuccess(LeaderboardResponseVO data)
		{
			blockScreenSignalTrigger.Fire(false);

			foreach (LeaderboardEntryVO vo in data.ListLeaderboardEntryVO)
			{
				// Every entry is scanned. If the player's id appears more than once, the last
				// match wins. If it is absent, the trophy count stays unchanged.
				if(vo.UserId == playerModel.UserId)
				{
					playerModel.TrophiesCount = vo.Trophies;
				}
			}

			refreshLeaderboardPanelCommand.Fire(data.ListLeaderboardEntryVO, data.LeagueId);
		}
		protected override void DoFail(IDictionary<string, string> errors)
		{
			base.DoFail(errors);
			blockScreenSignalTrigger.Fire(false);
		}
	}
}
