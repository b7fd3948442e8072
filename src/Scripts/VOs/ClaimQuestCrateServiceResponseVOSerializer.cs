/*
 * Maps a quest-crate response between ClaimQuestCrateServiceResponseVO and IDataObject. The
 * response holds a crate-opening result under "Crate" and a crate definition under
 * "NewQuestCrate".
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimQuestCrateServiceResponseVOSerializer : BaseDataSerializer<ClaimQuestCrateServiceResponseVO>
	{
		public ClaimQuestCrateServiceResponseVOSerializer()
		{
		}

		public override ClaimQuestCrateServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// The two nested objects use different serializers: Crate is a CrateOpeningVO and
				// NewQuestCrate is a CrateVO. Swapping them would misread both.
				CrateOpeningVO Crate = new CrateOpeningVOSerializer().FromIDataObject(data.GetDataObject("Crate"));
				CrateVO NewQuestCrate = new CrateVOSerializer().FromIDataObject(data.GetDataObject("NewQuestCrate"));
				return new ClaimQuestCrateServiceResponseVO(Crate, NewQuestCrate);
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimQuestCrateServiceResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				// Both keys are written under the same names used for reading, each through the
				// serializer that matches its type.
				dataObject.AddDataObject("Crate", new CrateOpeningVOSerializer().ToIDataObject(data.Crate));
				dataObject.AddDataObject("NewQuestCrate", new CrateVOSerializer().ToIDataObject(data.NewQuestCrate));
			}
			return dataObject;
		}
	}
}
