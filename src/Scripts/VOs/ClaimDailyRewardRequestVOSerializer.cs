/*
 * Maps a request with no fields. Any non-null object reads as a new ClaimDailyRewardRequestVO,
 * null reads as null, and writing adds no keys.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimDailyRewardRequestVOSerializer : BaseDataSerializer<ClaimDailyRewardRequestVO>
	{
		public ClaimDailyRewardRequestVOSerializer()
		{
		}

		public override ClaimDailyRewardRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new ClaimDailyRewardRequestVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimDailyRewardRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
