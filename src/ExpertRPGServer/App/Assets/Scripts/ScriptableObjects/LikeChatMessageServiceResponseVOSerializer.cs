/*
 * Serializes a response with no fields. Any non-null data object, whatever keys it holds, yields a
 * new empty response, and writing always produces an empty data object.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LikeChatMessageServiceResponseVOSerializer : BaseDataSerializer<LikeChatMessageServiceResponseVO>
	{
		public override LikeChatMessageServiceResponseVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				return new LikeChatMessageServiceResponseVO ();
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LikeChatMessageServiceResponseVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
			}

			return dataObject;
		}
	}
}
