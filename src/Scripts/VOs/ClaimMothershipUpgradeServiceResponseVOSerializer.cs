/*
 * Maps a response holding one MothershipVO under "Mothership", delegating that nested object to
 * MothershipVOSerializer when reading and writing.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimMothershipUpgradeServiceResponseVOSerializer : BaseDataSerializer<ClaimMothershipUpgradeServiceResponseVO>
	{
		public ClaimMothershipUpgradeServiceResponseVOSerializer()
		{
		}

		public override ClaimMothershipUpgradeServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				MothershipVO Mothership = new MothershipVOSerializer().FromIDataObject(data.GetDataObject("Mothership"));
				return new ClaimMothershipUpgradeServiceResponseVO(Mothership);
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimMothershipUpgradeServiceResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				// The nested object comes from MothershipVOSerializer, and the key is added
				// whatever that serializer returns for a null Mothership.
				dataObject.AddDataObject("Mothership", new MothershipVOSerializer().ToIDataObject(data.Mothership));
			}
			return dataObject;
		}
	}
}
