/*
 * Declares the start-battle signal and its handler, which binds the StartBattle service and
 * ignores the successful reply.
 */
using Zenject;

namespace BriroTia
{
	public class StartBattleCommand : Signal<StartBattleCommand, StartBattleRequestVO>
	{
	}
	
	public class StartBattleCommandHandler : BaseServiceCommandHandler<StartBattleRequestVOSerializer, StartBattleRequestVO, StartBattleResponseVOSerializer, StartBattleResponseVO>
	{
		public StartBattleCommandHandler ()
		{
			serviceId = "StartBattle";
		}

		override protected void DoSuccess(StartBattleResponseVO data)
		{
		}
	}
}
