/*
 * Maps a chat message between ChatMessageVO and IDataObject, covering the sender's id and name,
 * the text, a time, the message id and its like state. Reading null yields null, and writing null
 * yields an object with no keys added.
 */
using Zendenor;

namespace BriroTia
{
	public class ChatMessageVOSerializer : BaseDataSerializer<ChatMessageVO>
	{
		public ChatMessageVOSerializer()
		{
		}

		public override ChatMessageVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				string UserId = data.GetString("UserId");
				string UserName = data.GetString("UserName");
				string Message = data.GetString("Message");
				// UTCTime, Likes and IsLiked default to 0 or false when the key is absent or null.
				// The string fields are taken as GetString returns them.
				int UTCTime = data.ContainsKey("UTCTime") && data.GetInt("UTCTime") != null ? (int) data.GetInt("UTCTime") : 0;
				// The message id is stored under the key "_id" while the VO property is Id. Both
				// directions use this key, which keeps a round trip intact.
				string Id = data.GetString("_id");
				int Likes = data.ContainsKey("Likes") && data.GetInt("Likes") != null ? (int) data.GetInt("Likes") : 0;
				bool IsLiked = data.ContainsKey("IsLiked") && data.GetBoolean("IsLiked") != null ? (bool) data.GetBoolean("IsLiked") : false;
				return new ChatMessageVO(UserId, UserName, Message, UTCTime, Id, Likes, IsLiked);
			}
			return null;
		}

		public override IDataObject ToIDataObject(ChatMessageVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddString("UserId", data.UserId);
				dataObject.AddString("UserName", data.UserName);
				dataObject.AddString("Message", data.Message);
				dataObject.AddInt("UTCTime", data.UTCTime);
				dataObject.AddString("_id", data.Id);
				dataObject.AddInt("Likes", data.Likes);
				dataObject.AddBoolean("IsLiked", data.IsLiked);
			}
			return dataObject;
		}
	}
}
