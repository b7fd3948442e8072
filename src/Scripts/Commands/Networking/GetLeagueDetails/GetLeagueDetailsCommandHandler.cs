/*
 * Calls the GetLeagueDetails service and, on success, releases the screen block and sends the
 * whole response to the league-info display signal. On failure the base handling runs first, and
 * then the block is released.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using GameSparks.Api.Responses;
	using Zenject;

	public class GetLeagueDetailsCommandHandler : BaseServiceCommandHandler<GetLeagueDetailsRequestVOSerializer, GetLeagueDetailsRequestVO, GetLeagueDetailsResponseVOSerializer, GetLeagueDetailsResponseVO>
	{
		[Inject] private UISignal.DisplayLeagueInfosSignal displayLeagueInfosSignal;
		[Inject] private UISignal.BlockScreenSignal blockScreenSignalTrigger;

		public GetLeagueDetailsCommandHandler()
		{
			serviceId = "GetLeagueDetails";
		}

		protected override void DoSuccess(GetLeagueDetailsResponseVO data)
		{
			blockScreenSignalTrigger.Fire(false);

			displayLeagueInfosSignal.Fire(data);

		}

		protected override void DoFail(IDictionary<string, string> errors)
		{
			base.DoFail(errors);
			blockScreenSignalTrigger.Fire(false);
		}
	}
}
