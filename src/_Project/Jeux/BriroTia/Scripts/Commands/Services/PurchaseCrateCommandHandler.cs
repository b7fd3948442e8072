/*
 * Buys a crate, with the screen blocked from Execute until either reply arrives. On success the
 * block is lifted before the returned crate is shown in the full-screen opening view. A failure
 * lifts the block before the base failure handling runs.
 */
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
	public class PurchaseCrateCommand : BaseServiceSignal<PurchaseCrateCommand,PurchaseCrateServiceRequestVO>
	{
	}
	
	public class PurchaseCrateCommandHandler : BaseServiceCommandHandler<PurchaseCrateServiceRequestVOSerializer, PurchaseCrateServiceRequestVO, PurchaseCrateServiceResponseVOSerializer, PurchaseCrateServiceResponseVO>
	{
		[Inject]
		private ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;

		[Inject]
		private UISignal.BlockScreenSignal blockScreenSignal;

		public PurchaseCrateCommandHandler ()
		{
			serviceId = "PurchaseCrate";
		}

		override public void Execute(PurchaseCrateServiceRequestVO data)
		{
			base.Execute(data);

			blockScreenSignal.Fire(true);
		}

		override protected void DoSuccess(PurchaseCrateServiceResponseVO data)
		{
			blockScreenSignal.Fire(false);
			// The single crate is wrapped in a list because the opening view takes a list of
			// crates.
			showOpenCrateFullScreenCommand.Fire(new List<CrateOpeningVO>() { data.Crate }, false, false);
		}

		override protected void DoFail(IDictionary<string,string> errors)
		{
			blockScreenSignal.Fire(false);
			base.DoFail(errors);
		}
	}
}
