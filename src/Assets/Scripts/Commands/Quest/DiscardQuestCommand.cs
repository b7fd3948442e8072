/*
 * Discards a quest through the "DiscardQuest" service and blocks the screen after the request is
 * sent. On success it sets when the player may discard again and unblocks the screen. On failure
 * it unblocks before the base handler shows the errors.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class DiscardQuestCommand : BaseServiceSignal<DiscardQuestCommand, DiscardQuestServiceRequestVO>
    {
    }

    public class DiscardQuestCommandHandler : BaseServiceCommandHandler<DiscardQuestServiceRequestVOSerializer, DiscardQuestServiceRequestVO, DiscardQuestServiceResponseVOSerializer, DiscardQuestServiceResponseVO>
    {
        [Inject]
        UISignal.BlockScreenSignal blockScreenSignal;

        [Inject]
        PlayerModel playerModel;

        [Inject]
        ServerModel serverModel;

        [Inject]
        GameDataModel gameDataModel;


        public DiscardQuestCommandHandler()
        {
            this.serviceId = "DiscardQuest";
        }

        public override void Execute(DiscardQuestServiceRequestVO data)
        {
            base.Execute(data);
            blockScreenSignal.Fire(true);
        }

        protected override void DoSuccess(DiscardQuestServiceResponseVO data)
        {
            // Computed from the server clock, not read from the response. For example, UTCTime
            // 2000 plus DiscardQuestCooldown 600 gives 2600.
            playerModel.NextQuestDiscardAvailableTime =
                serverModel.UTCTime.Value + gameDataModel.GameConfigs.DiscardQuestCooldown;

            blockScreenSignal.Fire(false);
        }

        protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
        {
            blockScreenSignal.Fire(false);
            base.DoFail(errors);
        }
    }
}
