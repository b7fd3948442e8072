/*
 * Sends a request to the "CheatService" service. DoSuccess is empty, so a successful response
 * changes nothing on the client beyond the server messages the base handler dispatches, while
 * failures still go through the base handler's error display and timeout handling.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class CheatServiceCommand : BaseServiceSignal<CheatServiceCommand, CheatServiceRequestVO>
    {
    }
    public class CheatServiceCommandHandler : BaseServiceCommandHandler<CheatServiceRequestVOSerializer, CheatServiceRequestVO, CheatServiceResponseVOSerializer, CheatServiceResponseVO>
    {
        public CheatServiceCommandHandler()
        {
            this.serviceId = "CheatService";
        }
        protected override void DoSuccess(CheatServiceResponseVO data)
        {        
        }    
    }
}
