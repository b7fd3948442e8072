/*
 * Maps a response holding one crate-opening result under "Crate", delegating the nested object to
 * CrateOpeningVOSerializer in both directions.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimEndSeasonRewardResponseVOSerializer : BaseDataSerializer<ClaimEndSeasonRewardResponseVO>
	{
		public ClaimEndSeasonRewardResponseVOSerializer()
		{
		}

		public override ClaimEndSeasonRewardResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// A null "Crate" object reads as a null Crate, because CrateOpeningVOSerializer
				// returns null for null input.
				CrateOpeningVO Crate = new CrateOpeningVOSerializer().FromIDataObject(data.GetDataObject("Crate"));
				return new ClaimEndSeasonRewardResponseVO(Crate);
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimEndSeasonRewardResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddDataObject("Crate", new CrateOpeningVOSerializer().ToIDataObject(data.Crate));
			}
			return dataObject;
		}
	}
}
