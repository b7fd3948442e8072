/*
 * Maps a response holding one crate-opening result under "Reward", handing the nested object to
 * CrateOpeningVOSerializer in both directions.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimCrownChestServiceResponseVOSerializer : BaseDataSerializer<ClaimCrownChestServiceResponseVO>
	{
		public ClaimCrownChestServiceResponseVOSerializer()
		{
		}

		public override ClaimCrownChestServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// CrateOpeningVOSerializer returns null for null input, so a null "Reward" object
				// leaves Reward null rather than failing.
				CrateOpeningVO Reward = new CrateOpeningVOSerializer().FromIDataObject(data.GetDataObject("Reward"));
				return new ClaimCrownChestServiceResponseVO(Reward);
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimCrownChestServiceResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddDataObject("Reward", new CrateOpeningVOSerializer().ToIDataObject(data.Reward));
			}
			return dataObject;
		}
	}
}
