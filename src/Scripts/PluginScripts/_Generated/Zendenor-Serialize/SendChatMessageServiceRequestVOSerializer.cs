/*
 * Carries one chat message string under the key Message. A null data object reads as null and
 * writes as an empty DataObject.
 */
namespace BriroTia
{
	using Zendenor;

	public class SendChatMessageServiceRequestVOSerializer: BaseDataSerializer<SendChatMessageServiceRequestVO>
	{
		public SendChatMessageServiceRequestVOSerializer()
		{
		}

		public override SendChatMessageServiceRequestVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				string message = data.GetString("Message");

				return new SendChatMessageServiceRequestVO( message );
			}


			return null;
		}

		public override IDataObject ToIDataObject(SendChatMessageServiceRequestVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddString("Message", data.Message);

			}

			return result;
		}
	}
}
