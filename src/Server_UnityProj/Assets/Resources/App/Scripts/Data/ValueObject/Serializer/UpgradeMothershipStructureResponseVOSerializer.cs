/*
 * Converts a response holding one nested Mothership object, delegating both directions to
 * MothershipVOSerializer under the key Mothership. Null input reads as null and writes as an empty
 * DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class UpgradeMothershipStructureResponseVOSerializer : BaseDataSerializer<UpgradeMothershipStructureResponseVO>
	{
		public UpgradeMothershipStructureResponseVOSerializer()
		{
		}

		public override UpgradeMothershipStructureResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				MothershipVO Mothership_data = new MothershipVOSerializer().FromIDataObject(data.GetDataObject("Mothership"));

				return new UpgradeMothershipStructureResponseVO(Mothership_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UpgradeMothershipStructureResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddDataObject("Mothership", new MothershipVOSerializer().ToIDataObject(data.Mothership));
			}

			return dataObject;
		}
	}
}
