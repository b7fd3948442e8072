/*
 * Checks whether a battle may start and, if it may, counts it, blocks the screen and asks the
 * scene loader for the Combat scene. Two guards return early with a negative message: too little
 * season time outside a requested PVE battle, or an empty hero deck.
 */
namespace BriroTia
{
	using Zenject;

	public class LoadBattleSceneCommandHandler
	{
		[Inject] private BattleModel battleModel;
		[Inject] private ServerModel serverModel;
		[Inject] private UISignal.DisplayMessageSignal displayMessageSignal;
		[Inject] private GameDataModel gameDataModel;
		[Inject] private PlayerModel playerModel;
		[Inject] private HeroModel heroModel;
		[Inject] private LoadSceneCommand loadSceneCommand;
		[Inject] private UISignal.BlockScreenSignal blockScreenSignalTrigger;

		public void Execute(Ref<bool> useTestDefense)
		{
			battleModel.IsActive = true;
			// For example, 30 remaining with a prevent time of 60 and RequestedPVE at -1 blocks
			// the battle, while any other RequestedPVE value skips this check.
			if(serverModel.SeasonRemainingTime.Value < gameDataModel.GameConfigs.BattlePreventTime && battleModel.RequestedPVE == -1)
			{
				displayMessageSignal.Fire("RC_NEGATIVE_ALERT_032".ToLocalizedString(), MessageType.Negative);
				return;
			}

			if(heroModel.GetHeroesFromDeck().Count <= 0)
			{
				displayMessageSignal.Fire("RC_NEGATIVE_ALERT_014".ToLocalizedString(), MessageType.Negative);
				return;
			}

			battleModel.BattleCounter++;

			gameDataModel.Cheat.testDefenses = useTestDefense;
			blockScreenSignalTrigger.Fire(true);
			if(battleModel.BattleMode == BattleMode.Normal)
			{
				// Only Normal mode clears the shield end time; other modes leave it unchanged.
				playerModel.ShieldEndTime = 0;
			}
			loadSceneCommand.Fire("Combat");
		}
	}
}
