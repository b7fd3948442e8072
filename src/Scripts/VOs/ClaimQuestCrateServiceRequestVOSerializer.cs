/*
 * Maps a request with no fields. Any non-null object reads as a new
 * ClaimQuestCrateServiceRequestVO, null reads as null, and writing adds no keys.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimQuestCrateServiceRequestVOSerializer : BaseDataSerializer<ClaimQuestCrateServiceRequestVO>
	{
		public ClaimQuestCrateServiceRequestVOSerializer()
		{
		}

		public override ClaimQuestCrateServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new ClaimQuestCrateServiceRequestVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimQuestCrateServiceRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
