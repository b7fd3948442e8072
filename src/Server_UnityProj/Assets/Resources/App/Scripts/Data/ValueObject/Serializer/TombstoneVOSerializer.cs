/*
 * Converts a tombstone record to and from an IDataObject. The record holds a hero id, a hero level
 * id and three float coordinates stored under GetX, GetY and GetZ.
 */
using Zendenor;

namespace BriroTia
{
	public class TombstoneVOSerializer : BaseDataSerializer<TombstoneVO>
	{
		public TombstoneVOSerializer()
		{
		}

		public override TombstoneVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int HeroId_data = data.ContainsKey("HeroId") ? data.GetInt("HeroId") ?? 0 : 0;
				// Coordinates fall back to 0f when absent or null, so a tombstone written from
				// null data reads back at the origin with HeroId and HeroLevelId 0.
				float GetX_data = data.ContainsKey("GetX") ? data.GetFloat("GetX") ?? 0f : 0f;
				float GetY_data = data.ContainsKey("GetY") ? data.GetFloat("GetY") ?? 0f : 0f;
				float GetZ_data = data.ContainsKey("GetZ") ? data.GetFloat("GetZ") ?? 0f : 0f;
				int HeroLevelId_data = data.ContainsKey("HeroLevelId") ? data.GetInt("HeroLevelId") ?? 0 : 0;

				return new TombstoneVO(HeroId_data, GetX_data, GetY_data, GetZ_data, HeroLevelId_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(TombstoneVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("HeroId", data.HeroId);
				dataObject.AddFloat("GetX", data.GetX);
				dataObject.AddFloat("GetY", data.GetY);
				dataObject.AddFloat("GetZ", data.GetZ);
				dataObject.AddInt("HeroLevelId", data.HeroLevelId);
			}

			return dataObject;
		}
	}
}
