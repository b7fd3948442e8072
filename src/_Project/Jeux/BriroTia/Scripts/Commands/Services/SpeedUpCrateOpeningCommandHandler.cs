/*
 * Speeds up a crate opening. Execute keeps the request and blocks the screen. DoSuccess unblocks
 * the screen and updates the player's reward at the stored slot index. If the reply has a crate,
 * it is shown full-screen and NoCrateRewardFullPopupShown is set; with no crate,
 * UpdateSpeedUpSignal is fired instead. A failure only unblocks the screen and runs the base
 * handling.
 */
using BriroTia;
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
	public class SpeedUpCrateOpeningCommand : Signal<SpeedUpCrateOpeningCommand, SpeedUpCrateOpeningRequestVO>
	{
	}

	public class SpeedUpCrateOpeningCommandHandler : BaseServiceCommandHandler<SpeedUpCrateOpeningRequestVOSerializer, SpeedUpCrateOpeningRequestVO, SpeedUpCrateOpeningResponseVOSerializer, SpeedUpCrateOpeningResponseVO>
	{
		[Inject]
		private ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;

		[Inject]
		private UISignal.UpdateSpeedUpSignal updateSpeedUpSignal;

		[Inject]
		private UISignal.BlockScreenSignal blockScreenSignal;

		[Inject]
		private PlayerModel playerModel;

		/// <summary>
		/// Written by Execute and read by DoSuccess for its slot index; a second Execute before the
		/// first reply arrives replaces it.
		/// </summary>
		private SpeedUpCrateOpeningRequestVO request;

		public SpeedUpCrateOpeningCommandHandler()
		{
			serviceId = "SpeedUpCrateOpening";
		}

		override public void Execute(SpeedUpCrateOpeningRequestVO data)
		{
			base.Execute(data);
			request = data;
			blockScreenSignal.Fire(true);
		}

		override protected void DoSuccess(SpeedUpCrateOpeningResponseVO data)
		{
			blockScreenSignal.Fire(false);

			playerModel.UpdateReward(request.SlotIndex, data.Reward);

			if (data.Crate != null)
			{
				showOpenCrateFullScreenCommand.Fire(new List<CrateOpeningVO>() { data.Crate }, false, true);
				playerModel.NoCrateRewardFullPopupShown = true;
			}
			else
			{
				updateSpeedUpSignal.Fire();
			}
		}

		override protected void DoFail(IDictionary<string,string> errors)
		{
			blockScreenSignal.Fire(false);
			base.DoFail(errors);
		}
	}
}
