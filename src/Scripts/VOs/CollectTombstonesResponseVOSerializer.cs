/*
 * Maps a response with no fields. Any non-null object reads as a new CollectTombstonesResponseVO,
 * null reads as null, and writing adds no keys.
 */
using Zendenor;

namespace BriroTia
{
	public class CollectTombstonesResponseVOSerializer : BaseDataSerializer<CollectTombstonesResponseVO>
	{
		public CollectTombstonesResponseVOSerializer()
		{
		}

		public override CollectTombstonesResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new CollectTombstonesResponseVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(CollectTombstonesResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
