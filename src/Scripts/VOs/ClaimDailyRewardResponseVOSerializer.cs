/*
 * Maps a daily-reward response between ClaimDailyRewardResponseVO and IDataObject. The response
 * holds a nested crate-opening result, handled by CrateOpeningVOSerializer, and an int for the
 * next available time.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimDailyRewardResponseVOSerializer : BaseDataSerializer<ClaimDailyRewardResponseVO>
	{
		public ClaimDailyRewardResponseVOSerializer()
		{
		}

		public override ClaimDailyRewardResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				CrateOpeningVO Crate = new CrateOpeningVOSerializer().FromIDataObject(data.GetDataObject("Crate"));
				// NextDailyRewardAvailableTime reads as 0 when the key is absent or null.
				int NextDailyRewardAvailableTime = data.ContainsKey("NextDailyRewardAvailableTime") && data.GetInt("NextDailyRewardAvailableTime") != null ? (int) data.GetInt("NextDailyRewardAvailableTime") : 0;
				return new ClaimDailyRewardResponseVO(Crate, NextDailyRewardAvailableTime);
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimDailyRewardResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				// CrateOpeningVOSerializer returns an object with no keys added for a null Crate,
				// so the "Crate" key is still written in that case.
				dataObject.AddDataObject("Crate", new CrateOpeningVOSerializer().ToIDataObject(data.Crate));
				dataObject.AddInt("NextDailyRewardAvailableTime", data.NextDailyRewardAvailableTime);
			}
			return dataObject;
		}
	}
}
