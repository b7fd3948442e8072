/*
 * Turns the Messages list into a ReceiveChatMessageServiceResponseVO and back, handing each
 * element to ChatMessageVOSerializer. Reading never gives the VO a null list, because an absent
 * list becomes an empty one.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zendenor;

	public class ReceiveChatMessageServiceResponseVOSerializer: BaseDataSerializer<ReceiveChatMessageServiceResponseVO>
	{
		public ReceiveChatMessageServiceResponseVOSerializer()
		{
		}

		public override ReceiveChatMessageServiceResponseVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				List<ChatMessageVO> messages = null;

				List<IDataObject> messagesDataList = data.GetDataObjectList("Messages");
				if(messagesDataList != null)
				{
					// One serializer instance is reused for every element, and the list is sized
					// to the element count up front.
					ChatMessageVOSerializer serializer = new ChatMessageVOSerializer();

					int count = messagesDataList.Count;
					messages = new List<ChatMessageVO>( count );

					// COLLECTION
					for( int i = 0; i < count; i++ )
					{

						messages.Add(serializer.FromIDataObject(messagesDataList[i]));

					}
				}
				else
				{
					messages = new List<ChatMessageVO>();
				}

				return new ReceiveChatMessageServiceResponseVO( messages );
			}


			return null;
		}

		public override IDataObject ToIDataObject(ReceiveChatMessageServiceResponseVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				
				List<IDataObject> messagesDataList = new List<IDataObject>();

				// Writing creates a new ChatMessageVOSerializer for each message and keeps the
				// list order, so element i of Messages becomes entry i of the stored list.
				for( int i = 0, count = data.Messages.Count; i < count; i++ )
				{
					messagesDataList.Add(new ChatMessageVOSerializer().ToIDataObject(data.Messages[i]));
				}

				result.AddDataObjectList("Messages", messagesDataList);
			}

			return result;
		}
	}
}
