/*
 * Serializes a request to like a chat message. The message is identified by a string Id, which is
 * read with GetString without any ContainsKey check and written back under the same key.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LikeChatMessageServiceRequestVOSerializer : BaseDataSerializer<LikeChatMessageServiceRequestVO>
	{
		public override LikeChatMessageServiceRequestVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				string Id = data.GetString ("Id");
				return new LikeChatMessageServiceRequestVO (Id);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LikeChatMessageServiceRequestVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddString ("Id", data.Id);
			}

			return dataObject;
		}
	}
}
