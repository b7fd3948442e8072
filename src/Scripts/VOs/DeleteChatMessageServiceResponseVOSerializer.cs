/*
 * Maps a response with no fields. Any non-null object reads as a new
 * DeleteChatMessageServiceResponseVO, null reads as null, and writing adds no keys.
 */
using Zendenor;

namespace BriroTia
{
	public class DeleteChatMessageServiceResponseVOSerializer : BaseDataSerializer<DeleteChatMessageServiceResponseVO>
	{
		public DeleteChatMessageServiceResponseVOSerializer()
		{
		}

		public override DeleteChatMessageServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new DeleteChatMessageServiceResponseVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(DeleteChatMessageServiceResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
