/*
 * Records a pack purchase with the server. Execute grants VIP mode locally when the request
 * carries remaining subscription time, without waiting for the reply, then blocks the screen. On
 * success a first-time offer is ended by zeroing its end time, the product manager confirms the
 * pack, the screen is released and any crate in the reply is opened. A failure only releases the
 * screen.
 */
using BriroTia;
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
    public class PurchasePackCommand : BaseServiceSignal<PurchasePackCommand, PurchasePackRequestVO>
    {
    }

    public class PurchasePackCommandHandler : BaseServiceCommandHandler<PurchasePackRequestVOSerializer, PurchasePackRequestVO, PurchasePackResponseVOSerializer, PurchasePackResponseVO>
    {
        [Inject] private UISignal.BlockScreenSignal blockScreenSignalTrigger;
        [Inject] private UISignal.OpenCrateSignal openCrateSignal;
        [Inject] private Zendenor.IProductShopManager productManager;
        [Inject] private PlayerModel playerModel;
        [Inject] private ServerModel serverModel;
        [Inject] private UISignal.SetVIPModeSignal setVIPModeSignal;

        public PurchasePackCommandHandler()
        {
            serviceId = "PurchasePack";
        }

        public override void Execute(PurchasePackRequestVO data)
        {
            base.Execute(data);
            if (data.SubscriptionRemainingTime > 0)
            {
                // The end time is the current server UTC time plus the remaining time; for
                // example, 5000 plus 86400 gives 91400. A remaining time of zero or less leaves
                // VIP status alone.
                playerModel.VIPStatusEndTime = serverModel.UTCTime.Value + data.SubscriptionRemainingTime;
                setVIPModeSignal.Fire(true);
            }
            blockScreenSignalTrigger.Fire(true);
        }

        protected override void DoSuccess(PurchasePackResponseVO data)
        {
            if (data.Pack.PurchaseType == PurchaseType.FirstTimeOffer)
            {
                playerModel.FirstTimeOfferEndTime = 0;
            }
            productManager.ConfirmPurchase(data.Pack.Id);
            blockScreenSignalTrigger.Fire(false);
            if (data.Crate != null)
            {
                openCrateSignal.Fire(new List<CrateOpeningVO>() { data.Crate }, false, false);
            }
        }

        protected override void DoFail(IDictionary<string, string> errors)
        {
            base.DoFail(errors);
            blockScreenSignalTrigger.Fire(false);
        }
    }
}
