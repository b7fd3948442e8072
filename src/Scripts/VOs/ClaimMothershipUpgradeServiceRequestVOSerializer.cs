/*
 * Maps a request for ClaimMothershipUpgradeServiceRequestVO, made up of an int StructureTemplateId
 * and a BypassTimer flag, to and from IDataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimMothershipUpgradeServiceRequestVOSerializer : BaseDataSerializer<ClaimMothershipUpgradeServiceRequestVO>
	{
		public ClaimMothershipUpgradeServiceRequestVOSerializer()
		{
		}

		public override ClaimMothershipUpgradeServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// StructureTemplateId reads as 0 when the key is absent or null. A caller
				// therefore cannot tell a missing id from an explicit 0.
				int StructureTemplateId = data.ContainsKey("StructureTemplateId") && data.GetInt("StructureTemplateId") != null ? (int) data.GetInt("StructureTemplateId") : 0;
				// BypassTimer reads as false when the key is absent or null, so the flag is set
				// only when the data holds true.
				bool BypassTimer = data.ContainsKey("BypassTimer") && data.GetBoolean("BypassTimer") != null ? (bool) data.GetBoolean("BypassTimer") : false;
				return new ClaimMothershipUpgradeServiceRequestVO(StructureTemplateId, BypassTimer);
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimMothershipUpgradeServiceRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddInt("StructureTemplateId", data.StructureTemplateId);
				dataObject.AddBoolean("BypassTimer", data.BypassTimer);
			}
			return dataObject;
		}
	}
}
