/*
 * Wraps a user actions counters object under the key Message, delegating to
 * UserActionsCountersVOSerializer in both directions.
 */
using Zendenor;

namespace BriroTia
{
	public class UserActionsCountersChangedMessageSerializer : BaseDataSerializer<UserActionsCountersChangedMessage>
	{
		public UserActionsCountersChangedMessageSerializer()
		{
		}

		public override UserActionsCountersChangedMessage FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// If GetDataObject yields null, the message carries a null counters object,
				// because UserActionsCountersVOSerializer returns null for null input. A null
				// Message is written as an empty child object.
				UserActionsCountersVO Message_data = new UserActionsCountersVOSerializer().FromIDataObject(data.GetDataObject("Message"));

				return new UserActionsCountersChangedMessage(Message_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UserActionsCountersChangedMessage data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddDataObject("Message", new UserActionsCountersVOSerializer().ToIDataObject(data.Message));
			}

			return dataObject;
		}
	}
}
