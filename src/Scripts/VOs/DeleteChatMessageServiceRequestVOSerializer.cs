/*
 * Maps a request carrying one string MessageId between DeleteChatMessageServiceRequestVO and
 * IDataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class DeleteChatMessageServiceRequestVOSerializer : BaseDataSerializer<DeleteChatMessageServiceRequestVO>
	{
		public DeleteChatMessageServiceRequestVOSerializer()
		{
		}

		public override DeleteChatMessageServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// MessageId is kept as GetString returns it, with no default applied, unlike the
				// int fields elsewhere.
				string MessageId = data.GetString("MessageId");
				return new DeleteChatMessageServiceRequestVO(MessageId);
			}
			return null;
		}

		public override IDataObject ToIDataObject(DeleteChatMessageServiceRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddString("MessageId", data.MessageId);
			}
			return dataObject;
		}
	}
}
