/*
 * Serializes a request to upgrade a mothership structure, made of an int template id and the
 * boolean ConvertMissingResources.
 */
using Zendenor;

namespace BriroTia
{
	public class UpgradeMothershipStructureRequestVOSerializer : BaseDataSerializer<UpgradeMothershipStructureRequestVO>
	{
		public UpgradeMothershipStructureRequestVOSerializer()
		{
		}

		public override UpgradeMothershipStructureRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int StructureTemplateId_data = data.ContainsKey("StructureTemplateId") ? data.GetInt("StructureTemplateId") ?? 0 : 0;
				// The flag reads as false when the key is missing or GetBoolean yields null. An
				// object written from null data therefore reads back as template 0 with
				// ConvertMissingResources false.
				bool ConvertMissingResources_data = data.ContainsKey("ConvertMissingResources") ? data.GetBoolean("ConvertMissingResources") ?? false : false;

				return new UpgradeMothershipStructureRequestVO(StructureTemplateId_data, ConvertMissingResources_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UpgradeMothershipStructureRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("StructureTemplateId", data.StructureTemplateId);
				dataObject.AddBoolean("ConvertMissingResources", data.ConvertMissingResources);
			}

			return dataObject;
		}
	}
}
