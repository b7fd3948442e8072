/*
 * Asks the "DeleteChatMessage" service to delete one chat message and, once the server confirms,
 * removes that message from the local chat model. The message id is kept on the handler between
 * Execute and DoSuccess, because DoSuccess reads it from there and never from the response.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class DeleteChatMessageServiceCommand : BaseServiceSignal<DeleteChatMessageServiceCommand, DeleteChatMessageServiceRequestVO>
    {
    }

    public class DeleteChatMessageServiceCommandHandler : BaseServiceCommandHandler<DeleteChatMessageServiceRequestVOSerializer, DeleteChatMessageServiceRequestVO, DeleteChatMessageServiceResponseVOSerializer, DeleteChatMessageServiceResponseVO>
    {
    	[Inject] PlayerModel playerModel;
    	[Inject] MapModel mapModel;
    	[Inject] ChatModel chatModel;

    	public DeleteChatMessageServiceCommandHandler()
    	{
    		this.serviceId = "DeleteChatMessage";
    	}

        string messageId;

        public override void Execute(DeleteChatMessageServiceRequestVO data)
        {
            // Stored before base.Execute sends the request, so it is in place when DoSuccess runs.
            // If this same handler instance runs Execute again before the first response arrives,
            // the stored id is overwritten.
            messageId = data.MessageId;
            base.Execute(data);
        }

        protected override void DoSuccess(DeleteChatMessageServiceResponseVO data)
        {		
            chatModel.RemoveMessage(messageId);
        }
    }
}
