/*
 * Claims a quest reward through the "ClaimQuestReward" service and blocks the screen while the
 * request is pending. Success only lifts the block and reads no response field, although the base
 * handler still dispatches any server messages in the response before DoSuccess runs. On failure
 * the block is lifted before the errors are shown.
 */
using Zenject;
using UnityEngine;

namespace BriroTia
{
    public class ClaimQuestRewardCommand : BaseServiceSignal<ClaimQuestRewardCommand, ClaimQuestRewardServiceRequestVO>
    {
    }

    public class ClaimQuestRewardCommandHandler : BaseServiceCommandHandler<
        ClaimQuestRewardServiceRequestVOSerializer,
        ClaimQuestRewardServiceRequestVO,                                                                   
        ClaimQuestRewardServiceResponseVOSerializer,
        ClaimQuestRewardServiceResponseVO>
    {
        [Inject] 
        UISignal.BlockScreenSignal blockScreenSignal;
        [Inject] 
        PlayerModel playerModel;

        public ClaimQuestRewardCommandHandler()
        {
            this.serviceId = "ClaimQuestReward";
        }

        public override void Execute(ClaimQuestRewardServiceRequestVO data)
        {
            base.Execute(data);
            blockScreenSignal.Fire(true);
        }

        protected override void DoSuccess(ClaimQuestRewardServiceResponseVO data)
        {
            blockScreenSignal.Fire(false);
        }

        protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
        {
            blockScreenSignal.Fire(false);
            base.DoFail(errors);
        }
             

    }
}
