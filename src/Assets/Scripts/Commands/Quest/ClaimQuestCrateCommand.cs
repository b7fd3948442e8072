/*
 * Claims the quest crate through the "ClaimQuestCrate" service and blocks the screen after the
 * request is sent. On success it unblocks the screen, opens the claimed crate in the full-screen
 * view, and stores the response's next quest crate on the player model. On failure the screen is
 * unblocked before the base handler shows the errors.
 */
using Zenject;
using UnityEngine;

namespace BriroTia
{
    public class ClaimQuestCrateCommand : BaseServiceSignal<ClaimQuestCrateCommand, ClaimQuestCrateServiceRequestVO>{
    }

    public class ClaimQuestCrateCommandHandler : BaseServiceCommandHandler<
        ClaimQuestCrateServiceRequestVOSerializer,
        ClaimQuestCrateServiceRequestVO,                                                                   
        ClaimQuestCrateServiceResponseVOSerializer,
        ClaimQuestCrateServiceResponseVO>
    {
        [Inject] UISignal.BlockScreenSignal blockScreenSignal;
        [Inject] PlayerModel playerModel;

    	[Inject] ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;

        public ClaimQuestCrateCommandHandler()
        {
            this.serviceId = "ClaimQuestCrate";
        }

        public override void Execute(ClaimQuestCrateServiceRequestVO data)
        {
            base.Execute(data);
            blockScreenSignal.Fire(true);
        }

        protected override void DoSuccess(ClaimQuestCrateServiceResponseVO data)
        {
            blockScreenSignal.Fire(false);
            showOpenCrateFullScreenCommand.Fire(new System.Collections.Generic.List<CrateOpeningVO>() { data.Crate }, false, false);
            // Assigned after the opening view is fired, so the player model switches to the new
            // quest crate only once the claimed one's display has been started.
            playerModel.QuestCrate = data.NewQuestCrate;
        }

        protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
        {
            blockScreenSignal.Fire(false);
            base.DoFail(errors);
        }
             

    }
}
