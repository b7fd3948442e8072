/*
 * Maps a request carrying a single int SlotIndex between ClaimQuestRewardServiceRequestVO and
 * IDataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimQuestRewardServiceRequestVOSerializer : BaseDataSerializer<ClaimQuestRewardServiceRequestVO>
	{
		public ClaimQuestRewardServiceRequestVOSerializer()
		{
		}

		public override ClaimQuestRewardServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// SlotIndex reads as 0 when absent or null, so a missing index becomes slot 0
				// rather than an error.
				int SlotIndex = data.ContainsKey("SlotIndex") && data.GetInt("SlotIndex") != null ? (int) data.GetInt("SlotIndex") : 0;
				return new ClaimQuestRewardServiceRequestVO(SlotIndex);
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimQuestRewardServiceRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddInt("SlotIndex", data.SlotIndex);
			}
			return dataObject;
		}
	}
}
