/*
 * Maps a response with no fields. Any non-null object reads as a new
 * ClaimQuestRewardServiceResponseVO, null reads as null, and writing adds no keys.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimQuestRewardServiceResponseVOSerializer : BaseDataSerializer<ClaimQuestRewardServiceResponseVO>
	{
		public ClaimQuestRewardServiceResponseVOSerializer()
		{
		}

		public override ClaimQuestRewardServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new ClaimQuestRewardServiceResponseVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimQuestRewardServiceResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
