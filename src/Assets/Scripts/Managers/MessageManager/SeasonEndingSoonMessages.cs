/*
 * Posts a localized warning each time the season's remaining time falls below one of the
 * configured alert thresholds. OnGameDataReady must run before any update. It copies the
 * thresholds, drops those already passed, and subscribes so that every change of the remaining
 * time runs the check. Each threshold is used once, and players still in the first-time tutorial
 * use them up without seeing a message.
 */
using System;
using System.Collections.Generic;

using UniRx;

namespace BriroTia
{
	public class SeasonEndingSoonMessages
	{
		private ServerModel serverModel;
		private GameDataModel gameDataModel;
		private PlayerModel playerModel;

		private UISignal.DisplayMessageSignal displayMessageSignal;

		List<int> alertTimes;

		public SeasonEndingSoonMessages(ServerModel serverModel, GameDataModel gameDataModel, UISignal.DisplayMessageSignal displayMessageSignal, PlayerModel playerModel)
		{
			this.serverModel = serverModel;
			this.gameDataModel = gameDataModel;
			this.displayMessageSignal = displayMessageSignal;
			this.playerModel = playerModel;
		}

		public void OnGameDataReady()
		{
			alertTimes = new List<int>(gameDataModel.GameConfigs.CycleEndingSoonAlert);
			// Thresholds above the current remaining time are discarded so past alerts don't
			// replay; e.g. with 3600 remaining, 7200 is removed but 3600 stays until the time
			// drops below it.
			alertTimes.RemoveAll(t => t > serverModel.SeasonRemainingTime.Value);

			serverModel.SeasonRemainingTime.Subscribe((_) =>
			{
				OnCycleRemainingTimeUpdate();
			});
		}

		public void OnCycleRemainingTimeUpdate()
		{
			for (int i = 0; i < alertTimes.Count; i++)
			{
				if (serverModel.SeasonRemainingTime.Value < alertTimes[i])
				{
					if (playerModel.UserStatus != UserStatus.InFTUE)
					{
						// The message shows the threshold that was crossed, not the exact
						// remaining time.
						string khaosTimeMessage = string.Format($"{"RC_GENERAL_PANEL_067".ToLocalizedString()}", alertTimes[i].ToTimeString(false));
						displayMessageSignal.Fire(khaosTimeMessage, MessageType.Positive);
					}

					// The decrement keeps i on the element that shifts into this slot after
					// removal, so no threshold is skipped.
					alertTimes.RemoveAt(i--);
				}
			}
		}
	}
}
