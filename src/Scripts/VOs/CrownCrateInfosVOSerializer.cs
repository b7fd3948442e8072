/*
 * Maps four int counters, Crowns, NextCrownCrateAvailability, PVEStars and PVOStars, between
 * CrownCrateInfosVO and IDataObject. Reading null yields null, and writing null yields an object
 * with no keys added.
 */
using Zendenor;

namespace BriroTia
{
	public class CrownCrateInfosVOSerializer : BaseDataSerializer<CrownCrateInfosVO>
	{
		public CrownCrateInfosVOSerializer()
		{
		}

		public override CrownCrateInfosVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// Each counter reads as 0 when its key is absent or holds null. For example, data
				// with only Crowns = 3 gives Crowns 3 and zeros for the other three.
				int Crowns = data.ContainsKey("Crowns") && data.GetInt("Crowns") != null ? (int) data.GetInt("Crowns") : 0;
				int NextCrownCrateAvailability = data.ContainsKey("NextCrownCrateAvailability") && data.GetInt("NextCrownCrateAvailability") != null ? (int) data.GetInt("NextCrownCrateAvailability") : 0;
				int PVEStars = data.ContainsKey("PVEStars") && data.GetInt("PVEStars") != null ? (int) data.GetInt("PVEStars") : 0;
				int PVOStars = data.ContainsKey("PVOStars") && data.GetInt("PVOStars") != null ? (int) data.GetInt("PVOStars") : 0;
				return new CrownCrateInfosVO(Crowns, NextCrownCrateAvailability, PVEStars, PVOStars);
			}
			return null;
		}

		public override IDataObject ToIDataObject(CrownCrateInfosVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				// Writes all four keys unconditionally, so a round trip turns any absent key into
				// an explicit 0.
				dataObject.AddInt("Crowns", data.Crowns);
				dataObject.AddInt("NextCrownCrateAvailability", data.NextCrownCrateAvailability);
				dataObject.AddInt("PVEStars", data.PVEStars);
				dataObject.AddInt("PVOStars", data.PVOStars);
			}
			return dataObject;
		}
	}
}
