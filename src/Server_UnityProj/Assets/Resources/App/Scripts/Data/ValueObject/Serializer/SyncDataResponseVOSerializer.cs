/*
 * Maps a field-less sync-data response. A non-null IDataObject of any shape reads as a fresh
 * response and null reads as null, while writing always produces an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class SyncDataResponseVOSerializer : BaseDataSerializer<SyncDataResponseVO>
	{
		public SyncDataResponseVOSerializer()
		{
		}

		public override SyncDataResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new SyncDataResponseVO();
			}

			return null;
		}

		public override IDataObject ToIDataObject(SyncDataResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
			}

			return dataObject;
		}
	}
}
