/*
 * Maps a response with no fields. Any non-null object reads as a new
 * DiscardQuestServiceResponseVO, null reads as null, and writing adds no keys.
 */
using Zendenor;

namespace BriroTia
{
	public class DiscardQuestServiceResponseVOSerializer : BaseDataSerializer<DiscardQuestServiceResponseVO>
	{
		public DiscardQuestServiceResponseVOSerializer()
		{
		}

		public override DiscardQuestServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new DiscardQuestServiceResponseVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(DiscardQuestServiceResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
