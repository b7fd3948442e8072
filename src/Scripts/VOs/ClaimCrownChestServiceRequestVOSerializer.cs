/*
 * Maps a request naming a crate type between ClaimCrownChestServiceRequestVO and IDataObject. The
 * type is stored under "Type" as its enum's underlying int.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimCrownChestServiceRequestVOSerializer : BaseDataSerializer<ClaimCrownChestServiceRequestVO>
	{
		public ClaimCrownChestServiceRequestVOSerializer()
		{
		}

		public override ClaimCrownChestServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// A missing or null Type falls back to 0 before the cast, so it reads as the
				// CrateType value 0.
				CrateType Type = (CrateType) (data.ContainsKey("Type") && data.GetInt("Type") != null ? (int) data.GetInt("Type") : 0);
				return new ClaimCrownChestServiceRequestVO(Type);
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimCrownChestServiceRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddInt("Type", (int) data.Type);
			}
			return dataObject;
		}
	}
}
