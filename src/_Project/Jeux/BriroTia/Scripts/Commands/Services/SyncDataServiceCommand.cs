/*
 * Declares the sync-data signal and handler. A successful reply is discarded and the injected
 * popup-check signal is never fired here, so this call changes nothing locally.
 */
using Zenject;

namespace BriroTia
{
	public class SyncDataServiceCommand : BaseServiceSignal<SyncDataServiceCommand,SyncDataRequestVO>
	{
	}
	
	public class SyncDataServiceCommandHandler : BaseServiceCommandHandler<SyncDataRequestVOSerializer, SyncDataRequestVO, SyncDataResponseVOSerializer, SyncDataResponseVO>
	{
		[Inject]
		public UISignal.CheckPopupToOpensignal checkPopupToOpensignal;

		public SyncDataServiceCommandHandler ()
		{
			serviceId = "SyncData";
		}

		override protected void DoSuccess(SyncDataResponseVO data)
		{
			
		}
	}
}
