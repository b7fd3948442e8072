/*
 * Declares the signal and handler for the GetUserOperations service. Execute only defers to the
 * base handler and a successful reply is discarded, so this call changes nothing locally.
 */
using Zenject;

namespace BriroTia
{
	public class GetUserOperationsServiceCommand : BaseServiceSignal<GetUserOperationsServiceCommand,GetUserOperationsRequestVO>
	{
	}
	
	public class GetUserOperationsServiceCommandHandler : BaseServiceCommandHandler<GetUserOperationsRequestVOSerializer, GetUserOperationsRequestVO, GetUserOperationsResponseVOSerializer, GetUserOperationsResponseVO>
	{
		public GetUserOperationsServiceCommandHandler ()
		{
			serviceId = "GetUserOperations";
		}

		override public void Execute(GetUserOperationsRequestVO data)
		{
			base.Execute(data);
		}
		
		override protected void DoSuccess(GetUserOperationsResponseVO data)
		{
		}
	}
}
