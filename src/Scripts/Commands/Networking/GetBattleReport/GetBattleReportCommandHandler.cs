/*
 * Fetches battle reports from the GetBattleReports service and opens the reports panel. It reuses
 * the last stored response when one exists and there are no new reports. Execute reads the
 * new-report count first. DoSuccess then uses that count to walk backwards from the end of the
 * list and fires the destroyed-colony command once for each victorious report among the newest
 * ones. Both the cached path and a real response unblock the screen, as does a failure.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using GameSparks.Api.Responses;
	using Zenject;

	public class GetBattleReportCommandHandler : BaseServiceCommandHandler<GetBattleReportRequestVOSerializer, GetBattleReportRequestVO,GetBattleReportResponseVOSerializer, GetBattleReportResponseVO>
	{
		[Inject] private ShowBattleReportsPanelCommand showBattleReportsPanelCommand;
		[Inject] private UISignal.BlockScreenSignal blockScreenSignalTrigger;
		[Inject] private ShowDestroyedColonyCommand showDestroyedColonyCommand;
		[Inject] private PlayerModel playerModel;
		private GetBattleReportResponseVO response;
		private bool showDestroyedColony;
		private int newBattleReportCount;

		public GetBattleReportCommandHandler()
		{
			serviceId = "GetBattleReports";
		}

		public override void Execute(GetBattleReportRequestVO data)
		{
			newBattleReportCount = playerModel.NewBattleReports.Value;
			if(response == null || newBattleReportCount > 0)
			{
				base.Execute(data);
			}
			else
			{
				DoSuccess(response);
			}
		}

		protected override void DoSuccess(GetBattleReportResponseVO response)
		{
			this.response = response;
			blockScreenSignalTrigger.Fire(false);
			if(newBattleReportCount > 0)
			{
				// For example, 5 reports with 2 new checks indices 4 and 3. If there are more new
				// reports than reports, the loop stops after index 0.
				for(int i = response.BattleReports.Count - 1, j = 0; j < newBattleReportCount && i >= 0; j++)
				{
					if(response.BattleReports[i--].Victory)
					{
						showDestroyedColonyCommand.Fire();
					}
				}
			}

			showBattleReportsPanelCommand.Fire(response.BattleReports);
		}

		protected override void DoFail(IDictionary<string, string> errors)
		{
			base.DoFail(errors);
			blockScreenSignalTrigger.Fire(false);
		}
	}
}
