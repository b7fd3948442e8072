/*
 * Sends a hero level-up request and keeps the screen blocked while it is pending. Execute fires
 * the block signal after handing off to the base, and both DoSuccess and DoFail release it. On
 * success it logs an analytics event with the hero's level, then shows the full-screen level-up
 * view for that hero id.
 */
using Zendenor;
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
	public class LevelUpHeroCommand : BaseServiceSignal<LevelUpHeroCommand,LevelUpHeroServiceRequestVO>
	{
	}
	
	public class LevelUpHeroCommandHandler : BaseServiceCommandHandler<LevelUpHeroServiceRequestVOSerializer, LevelUpHeroServiceRequestVO, LevelUpHeroServiceResponseVOSerializer, LevelUpHeroServiceResponseVO>
	{
		[Inject]
		private ShowLevelUpHeroFullScreenCommand showLevelUpHeroFullScreenCommand;

		[Inject]
		private UISignal.BlockScreenSignal blockScreenSignal;
		
		[Inject]
		private HeroModel heroModel;

		[Inject]
		private IAnalyticsManager analyticsManager;

		public LevelUpHeroCommandHandler ()
		{
			serviceId = "LevelUpHero";
		}

		override public void Execute(LevelUpHeroServiceRequestVO data)
		{
			base.Execute(data);
			blockScreenSignal.Fire(true);
		}

		override protected void DoSuccess(LevelUpHeroServiceResponseVO data)
		{
			// The level is read from heroModel at reply time, so GetUserHeroVO must find a hero
			// for data.HeroId.
			analyticsManager.LogEvent("Hero_Upgrade", string.Empty, heroModel.GetUserHeroVO(data.HeroId).Level, data.HeroId.ToString());
			showLevelUpHeroFullScreenCommand.Fire(data.HeroId);
			blockScreenSignal.Fire(false);
		}

		override protected void DoFail(IDictionary<string,string> errors)
		{
			base.DoFail(errors);
			blockScreenSignal.Fire(false);
		}
	}
}
