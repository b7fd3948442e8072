/*
 * Reports the end of a battle to the "EndBattle" service and applies the result it returns. On
 * success it updates the new and previous leaderboard positions and tells the game manager whether
 * to show the new-standings popup. It then records victory unless a tutorial is running, writes
 * each reward into its slot, and finally fires the end-battle-result signal with the whole result.
 * On failure the errors are shown and the "Game" scene is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class EndBattleCommand : BaseServiceSignal<EndBattleCommand, EndBattleRequestVO>
    {
    }

    public class EndBattleCommandHandler : BaseServiceCommandHandler<EndBattleRequestVOSerializer, EndBattleRequestVO,
    	EndBattleResponseVOSerializer, EndBattleResponseVO>
    {
    	[Inject]
    	private BattleSignal.EndBattleResultReceivedSignal endBattleSignal;

    	[Inject]
    	private LoadSceneCommand loadSceneCommand;

    	[Inject]
    	private PlayerModel playerModel;

    	[Inject]
    	private BattleModel battleModel;

    	[Inject]
    	private GameManager gameManager;

        [Inject]
        private TutorialManager tutorialManager;

    	public EndBattleCommandHandler()
    	{
    		serviceId = "EndBattle";
    	}

    	protected override void DoSuccess(EndBattleResponseVO data)
    	{
    		playerModel.LeaderboardPosition = data.BattleResultVO.NewPosition;
    		playerModel.OldLeaderboardPosition = data.BattleResultVO.OldPosition;
    		gameManager.MustShowNewStandingsPopup = data.BattleResultVO.HasPositionChanged;

            // During a tutorial the victory flag keeps its previous value.
            if (!tutorialManager.IsTutorialInProgress())
            {
                battleModel.IsLastResultVictory = data.BattleResultVO.IsVictory;
            }

    	    // Captured before the rewards are applied. It is true when the player already could
    	    // not earn a battle crate before this battle's rewards.
    	    bool wasNoCrateFullPopupDisplayed = !playerModel.CanPlayerEarnBattleCrate();

    		foreach (var reward in data.BattleResultVO.Rewards)
    		{
    			playerModel.UpdateReward(reward.SlotIndex, reward);
    		}

    	    // The popup-shown flag is reset only when this battle's rewards took the player from
    	    // able to unable to earn a crate. For example, if the player could earn one before
    	    // (false here) and cannot after, the flag becomes false. If the player was already
    	    // unable, the flag is left unchanged.
    	    if (!wasNoCrateFullPopupDisplayed && !playerModel.CanPlayerEarnBattleCrate())
    	    {
    	        playerModel.NoCrateRewardFullPopupShown = false;
    	    }

            // Fired last, so listeners see the player model with positions and rewards already
            // updated.
            endBattleSignal.Fire(data.BattleResultVO);
    	}

    	protected override void DoFail(IDictionary<string, string> errors)
    	{
    		base.DoFail(errors);
    		loadSceneCommand.Fire("Game");
    	}
    }
}
