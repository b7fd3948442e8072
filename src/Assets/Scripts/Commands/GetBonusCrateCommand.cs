/*
 * Claims the bonus crate through the service whose id is "ClaimBonusCrate", and blocks the screen
 * after the request is sent. On success it sets the next bonus crate time from the server clock
 * and the configured cooldown, unblocks the screen and opens the crates returned in the response.
 * On failure the errors are shown and the screen is unblocked.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class GetBonusCrateCommand : BaseServiceSignal<GetBonusCrateCommand, GetBonusCrateRequestVO> { }

    public class GetBonusCrateCommandHandler : BaseServiceCommandHandler<GetBonusCrateRequestVOSerializer, GetBonusCrateRequestVO, GetBonusCrateResponseVOSerializer, GetBonusCrateResponseVO>
    {
        [Inject] PlayerModel playerModel;
        [Inject] ServerModel serverModel;
        [Inject] GameDataModel gameDataModel;
        [Inject] ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;
        [Inject] UISignal.BlockScreenSignal blockScreenSignal;


        public GetBonusCrateCommandHandler()

        {
            this.serviceId = "ClaimBonusCrate";
        }

        public override void Execute(GetBonusCrateRequestVO data)
        {
            base.Execute(data);
            blockScreenSignal.Fire(true);
        }

        protected override void DoSuccess(GetBonusCrateResponseVO data)
        {
            CrateVO crate = gameDataModel.CrateModel.Get(gameDataModel.GameConfigs.BonusCrateId);
            // Computed on the client rather than read from the response. For example, UTCTime 5000
            // plus BonusCrateCoolDown 3600 gives 8600.
            playerModel.NextBonusCrateAvailableTime = gameDataModel.GameConfigs.BonusCrateCoolDown + serverModel.UTCTime.Value;
            blockScreenSignal.Fire(false);
            showOpenCrateFullScreenCommand.Fire(data.Crates, false, false);
        }

        protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
        {
            base.DoFail(errors);
            blockScreenSignal.Fire(false);
        } 
    }
}
