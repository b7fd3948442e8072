/*
 * Service command handler for "UpdateUserFTUECurrentStep". The base class serialises the request
 * and handles the response; DoSuccess has an empty body, so a successful reply does nothing more
 * here.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class UpdateUserFTUECommandHandler : 
	BaseServiceCommandHandler<UpdateUserFTUERequestVOSerializer, UpdateUserFTUERequestVO, UpdateUserFTUEResponseVOSerializer, UpdateUserFTUEResponseVO>
    {
		public UpdateUserFTUECommandHandler() : base() 
		{ 
			serviceId = "UpdateUserFTUECurrentStep"; 
		}

        protected override void DoSuccess(UpdateUserFTUEResponseVO data)
        {
        }
    }
}
