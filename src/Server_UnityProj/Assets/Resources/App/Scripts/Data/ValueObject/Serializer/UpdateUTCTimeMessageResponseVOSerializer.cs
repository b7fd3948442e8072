/*
 * Converts a message carrying a single int, UTCTime. The value reads as 0 when the key is absent
 * or GetInt gives null, and because it is stored as an int it is limited to the int range.
 */
using Zendenor;

namespace BriroTia
{
	public class UpdateUTCTimeMessageResponseVOSerializer : BaseDataSerializer<UpdateUTCTimeMessageResponseVO>
	{
		public UpdateUTCTimeMessageResponseVOSerializer()
		{
		}

		public override UpdateUTCTimeMessageResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int UTCTime_data = data.ContainsKey("UTCTime") ? data.GetInt("UTCTime") ?? 0 : 0;

				return new UpdateUTCTimeMessageResponseVO(UTCTime_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UpdateUTCTimeMessageResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("UTCTime", data.UTCTime);
			}

			return dataObject;
		}
	}
}
