/*
 * Marks a hero as seen. The request is sent first, then the hero's IsNew flag is cleared and
 * pushed into heroModel straight away without waiting for the reply. A successful reply does
 * nothing further.
 */
using BriroTia;
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
	public class MarkHeroAsSeenCommand : BaseServiceSignal<MarkHeroAsSeenCommand, MarkHeroAsSeenServiceRequestVO>
	{
	}

	public class MarkHeroAsSeenCommandHandler : BaseServiceCommandHandler<MarkHeroAsSeenServiceRequestVOSerializer, MarkHeroAsSeenServiceRequestVO, MarkHeroAsSeenServiceResponseVOSerializer, MarkHeroAsSeenServiceResponseVO>
	{
		[Inject]
		public HeroModel heroModel;

		public MarkHeroAsSeenCommandHandler()
		{
			serviceId = "MarkHeroAsSeen";
		}

		override public void Execute(MarkHeroAsSeenServiceRequestVO data)
		{
			base.Execute(data);
			// Changes the hero object held by the request itself, not a copy.
			data.Hero.IsNew = false;
			heroModel.UpdateUserHeroes(new List<UserHeroVO>(){data.Hero});
		}

		override protected void DoSuccess(MarkHeroAsSeenServiceResponseVO data)
		{

		}
	}
}
