/*
 * Serializes a response that carries no fields: any non-null object reads as a new empty response,
 * null reads as null, and writing always yields an empty data object.
 */
namespace BriroTia
{
	using Zendenor;

	public class WatchLandingResponseVOSerializer : BaseDataSerializer<WatchLandingResponseVO>
	{

		public WatchLandingResponseVOSerializer()
		{
		}

		public override WatchLandingResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
                return new WatchLandingResponseVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(WatchLandingResponseVO data)
		{
			IDataObject dataObject = new DataObject();
			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
