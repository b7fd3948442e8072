/*
 * Handles a response with no fields. Any non-null IDataObject, whatever keys it holds, becomes a
 * new SendChatMessageServiceResponseVO, and writing returns a DataObject with nothing added.
 */
namespace BriroTia
{
	using Zendenor;

	public class SendChatMessageServiceResponseVOSerializer: BaseDataSerializer<SendChatMessageServiceResponseVO>
	{
		public SendChatMessageServiceResponseVOSerializer()
		{
		}

		public override SendChatMessageServiceResponseVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				return new SendChatMessageServiceResponseVO(  );
			}


			return null;
		}

		public override IDataObject ToIDataObject(SendChatMessageServiceResponseVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{


			}

			return result;
		}
	}
}
