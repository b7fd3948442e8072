/*
 * Handles the "WatchLanding" service command by binding the base command handler to the
 * WatchLanding request and response value objects and their serializers, with the service id set
 * in the constructor; a successful response triggers no further action in this class.
 */
using Zenject;

namespace BriroTia
{
    public class WatchLandingCommandHandler : BaseServiceCommandHandler
        <WatchLandingRequestVOSerializer, WatchLandingRequestVO, WatchLandingResponseVOSerializer, WatchLandingResponseVO>
    {
        [Inject]
        private PlayerModel playerModel;

        [Inject]
        private PVEMissionsModel PVEMissionsModel;

        [Inject]
        private MapModel mapModel;

        [Inject]
        private ChatModel chatModel;


        [Inject]
        private ModelSignal.PlayerModelInitializedSignal playerModelInitializedSignal;

        public WatchLandingCommandHandler() : base()
        {
            serviceId = "WatchLanding";
        }

        protected override void DoSuccess(WatchLandingResponseVO data)
        {
        }
    }
}
