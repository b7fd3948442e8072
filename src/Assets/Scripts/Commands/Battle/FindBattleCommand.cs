/*
 * Asks the "FindBattle" service for a battle and passes the returned battle VO to listeners
 * through the find-battle signal. On a failure that is not a timeout, the base handler first shows
 * the error messages, and then the scene loader is fired with "Game".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class FindBattleCommand : BaseServiceSignal<FindBattleCommand, FindBattleRequestVO>
    {
    }

    public class FindBattleCommandHandler : BaseServiceCommandHandler<FindBattleRequestVOSerializer, FindBattleRequestVO, FindBattleResponseVOSerializer, FindBattleResponseVO>
    {
    	[Inject]
    	private BattleSignal.FindBattleSignal findBattleSignal;
    	[Inject]
    	private LoadSceneCommand loadSceneCommand;

    	public FindBattleCommandHandler()
    	{
    		// Execute in the base handler passes this id to the GameSparksServerRequest it builds,
    		// so it decides which service is called.
    		this.serviceId = "FindBattle";
    	}
    	protected override void DoSuccess(FindBattleResponseVO data)
    	{
    		findBattleSignal.Fire(data.BattleVO);
    	}
    	protected override void DoFail(IDictionary<string, string> errors)
    	{
    		base.DoFail(errors);
    		loadSceneCommand.Fire("Game");
    	}
    }
}
