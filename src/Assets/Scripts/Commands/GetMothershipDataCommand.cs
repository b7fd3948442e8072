/*
 * Fetches the mothership state from the "GetMothershipData" service and initializes the mothership
 * model with it. The signal derives from Signal directly instead of BaseServiceSignal, and
 * failures fall through to the base handler's error display and timeout handling.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class GetMothershipDataCommand : Signal<GetMothershipDataCommand, GetMothershipDataRequestVO>
    {
    }
    public class GetMothershipDataCommandHandler : BaseServiceCommandHandler<GetMothershipDataRequestVOSerializer, GetMothershipDataRequestVO, GetMothershipDataResponseVOSerializer, GetMothershipDataResponseVO>
    {
        [Inject]
        MothershipModel mothershipModel;

        public GetMothershipDataCommandHandler()
        {
            this.serviceId = "GetMothershipData";
        }

        protected override void DoSuccess(GetMothershipDataResponseVO data)
        {
            mothershipModel.Init(data.Mothership);
        }
    }
}
