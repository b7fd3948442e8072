/*
 * Sends a log entry to the service named "Log". Execute only defers to the base handler and the
 * reply is ignored, so nothing local changes.
 */
using BriroTia;
using Zenject;

namespace BriroTia
{
	public class LoggerServiceCommand : BaseServiceSignal<LoggerServiceCommand,LoggerServiceRequestVO>
	{
	}
	
	public class LoggerServiceCommandHandler : BaseServiceCommandHandler<LoggerServiceRequestVOSerializer, LoggerServiceRequestVO, LoggerServiceResponseVOSerializer, LoggerServiceResponseVO>
	{
		public LoggerServiceCommandHandler ()
		{
			serviceId = "Log";
		}

		override public void Execute(LoggerServiceRequestVO data)
		{
			base.Execute(data);
		}
		
		override protected void DoSuccess(LoggerServiceResponseVO data)
		{
		}
	}
}
