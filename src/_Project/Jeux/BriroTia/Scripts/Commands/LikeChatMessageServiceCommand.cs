/*
 * Declares the signal and handler for liking a chat message. The handler only binds the service
 * name, and a successful reply changes no local state, so the injected chat, map and player models
 * are left untouched.
 */
using Zenject;

namespace BriroTia
{
	public class LikeChatMessageServiceCommand : BaseServiceSignal<LikeChatMessageServiceCommand,LikeChatMessageServiceRequestVO>
	{
	}
	
	public class LikeChatMessageServiceCommandHandler : BaseServiceCommandHandler<LikeChatMessageServiceRequestVOSerializer, LikeChatMessageServiceRequestVO, LikeChatMessageServiceResponseVOSerializer, LikeChatMessageServiceResponseVO>
	{
		[Inject]
		private PlayerModel playerModel;
		[Inject]
		private MapModel mapModel;

		[Inject]
		private ChatModel chatModel;


		public LikeChatMessageServiceCommandHandler ()
		{
			serviceId = "LikeChatMessage";
		}


		override protected void DoSuccess(LikeChatMessageServiceResponseVO data)
		{	
		}
	}
}
