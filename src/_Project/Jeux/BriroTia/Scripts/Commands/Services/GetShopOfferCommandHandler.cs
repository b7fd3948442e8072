/*
 * Claims the shop offer, with the screen blocked while the request is pending and released on
 * either outcome. On success the next availability time becomes the configured free crate cooldown
 * plus the current server UTC time. The returned crates are then shown in the full-screen opening
 * view.
 */
using System.Collections.Generic;
using Zenject;
using UnityEngine;

namespace BriroTia
{
	public class GetShopOfferCommand : BaseServiceSignal<GetShopOfferCommand,GetShopOfferServiceRequestVO>
	{
	}
	
	public class GetShopOfferCommandHandler : BaseServiceCommandHandler<GetShopOfferServiceRequestVOSerializer, GetShopOfferServiceRequestVO, GetShopOfferServiceResponseVOSerializer, GetShopOfferServiceResponseVO>
	{
		[Inject]
		private ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;

		[Inject]
		private PlayerModel playerModel;

		[Inject]
		private GameDataModel gameDataModel;

		[Inject]
		private ServerModel serverModel;

		[Inject]
		private UISignal.BlockScreenSignal blockScreenSignal;


		public GetShopOfferCommandHandler ()
		{
			serviceId = "GetShopOffer";
		}

		override public void Execute(GetShopOfferServiceRequestVO data)
		{
			base.Execute(data);

			blockScreenSignal.Fire(true);
		}

		override protected void DoSuccess(GetShopOfferServiceResponseVO data)
		{
			// For example, a cooldown of 3600 and a server time of 1000 give 4600, both in
			// whatever unit the two models share.
			playerModel.NextShopOfferAvailability.Value = gameDataModel.GameConfigs.FreeCrateCooldown + serverModel.UTCTime.Value;
			showOpenCrateFullScreenCommand.Fire(data.Crates, false, false);
			blockScreenSignal.Fire(false);
		}

		override protected void DoFail(IDictionary<string,string> errors)
		{
			blockScreenSignal.Fire(false);
			base.DoFail(errors);
		}
	}
}
