/*
 * Serializes a request that carries no fields: any non-null object reads as a new empty request,
 * null reads as null, and writing always yields an empty data object.
 */
namespace BriroTia
{
	using Zendenor;

	public class WatchLandingRequestVOSerializer : BaseDataSerializer<WatchLandingRequestVO>
	{

		public WatchLandingRequestVOSerializer()
		{
		}

		public override WatchLandingRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
                return new WatchLandingRequestVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(WatchLandingRequestVO data)
		{
			IDataObject dataObject = new DataObject();
			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
