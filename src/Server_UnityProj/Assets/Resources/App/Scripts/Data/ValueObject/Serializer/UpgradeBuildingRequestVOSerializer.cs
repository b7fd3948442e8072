/*
 * Handles an upgrade-building request made of two ints, SlotId and UpgradeId. Each reads as 0 when
 * absent or null, so writing null data and reading the result back gives SlotId 0 and UpgradeId 0.
 */
using Zendenor;

namespace BriroTia
{
	public class UpgradeBuildingRequestVOSerializer : BaseDataSerializer<UpgradeBuildingRequestVO>
	{
		public UpgradeBuildingRequestVOSerializer()
		{
		}

		public override UpgradeBuildingRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int SlotId_data = data.ContainsKey("SlotId") ? data.GetInt("SlotId") ?? 0 : 0;
				int UpgradeId_data = data.ContainsKey("UpgradeId") ? data.GetInt("UpgradeId") ?? 0 : 0;

				return new UpgradeBuildingRequestVO(SlotId_data, UpgradeId_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UpgradeBuildingRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("SlotId", data.SlotId);
				dataObject.AddInt("UpgradeId", data.UpgradeId);
			}

			return dataObject;
		}
	}
}
