/*
 * Handles a sync-data request with no fields. Reading turns any non-null IDataObject into a new
 * empty request and null into null, and writing returns an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class SyncDataRequestVOSerializer : BaseDataSerializer<SyncDataRequestVO>
	{
		public SyncDataRequestVOSerializer()
		{
		}

		public override SyncDataRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new SyncDataRequestVO();
			}

			return null;
		}

		public override IDataObject ToIDataObject(SyncDataRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
			}

			return dataObject;
		}
	}
}
