/*
 * Sends the "AssignHeroToDeck" request. DoSuccess is empty, so success needs no client-side
 * handling, and failures go through the base handler's error display and timeout handling.
 */
namespace BriroTia
{
    public class AssignHeroToDeckCommand : BaseServiceSignal<AssignHeroToDeckCommand, AssignHeroToDeckServiceRequestVO>
    {
    }

    public class AssignHeroToDeckCommandHandler : BaseServiceCommandHandler<AssignHeroToDeckServiceRequestVOSerializer, AssignHeroToDeckServiceRequestVO, AssignHeroToDeckServiceResponseVOSerializer, AssignHeroToDeckServiceResponseVO>
    {
        public AssignHeroToDeckCommandHandler()
        {
            this.serviceId = "AssignHeroToDeck";
        }

        protected override void DoSuccess(AssignHeroToDeckServiceResponseVO data)
        {
        }
    }
}
