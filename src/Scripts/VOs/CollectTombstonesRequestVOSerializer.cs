/*
 * Maps a request with no fields. Any non-null object reads as a new CollectTombstonesRequestVO,
 * null reads as null, and writing adds no keys.
 */
using Zendenor;

namespace BriroTia
{
	public class CollectTombstonesRequestVOSerializer : BaseDataSerializer<CollectTombstonesRequestVO>
	{
		public CollectTombstonesRequestVOSerializer()
		{
		}

		public override CollectTombstonesRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new CollectTombstonesRequestVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(CollectTombstonesRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
