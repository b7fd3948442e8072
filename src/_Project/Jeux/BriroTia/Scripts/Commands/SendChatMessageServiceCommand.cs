/*
 * Declares the signal and handler for sending a chat message. The handler only binds the service
 * name, and a successful reply changes no local state, so the injected chat, map and player models
 * are left untouched.
 */
using Zenject;

namespace BriroTia
{
	public class SendChatMessageServiceCommand : BaseServiceSignal<SendChatMessageServiceCommand,SendChatMessageServiceRequestVO>
	{
	}
	
	public class SendChatMessageServiceCommandHandler : BaseServiceCommandHandler<SendChatMessageServiceRequestVOSerializer, SendChatMessageServiceRequestVO, SendChatMessageServiceResponseVOSerializer, SendChatMessageServiceResponseVO>
	{
		[Inject]
		private PlayerModel playerModel;
		[Inject]
		private MapModel mapModel;

		[Inject]
		private ChatModel chatModel;


		public SendChatMessageServiceCommandHandler ()
		{
			serviceId = "SendChatMessage";
		}


		override protected void DoSuccess(SendChatMessageServiceResponseVO data)
		{	
		}
	}
}
