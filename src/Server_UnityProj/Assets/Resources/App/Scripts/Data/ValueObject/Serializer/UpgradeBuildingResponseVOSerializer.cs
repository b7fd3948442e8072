/*
 * Wraps a single nested Slot object, with both directions delegated to SlotVOSerializer under the
 * key Slot. This class only adds the null checks on its own input: null reads as null and writes
 * as an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class UpgradeBuildingResponseVOSerializer : BaseDataSerializer<UpgradeBuildingResponseVO>
	{
		public UpgradeBuildingResponseVOSerializer()
		{
		}

		public override UpgradeBuildingResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				SlotVO Slot_data = new SlotVOSerializer().FromIDataObject(data.GetDataObject("Slot"));

				return new UpgradeBuildingResponseVO(Slot_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UpgradeBuildingResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddDataObject("Slot", new SlotVOSerializer().ToIDataObject(data.Slot));
			}

			return dataObject;
		}
	}
}
