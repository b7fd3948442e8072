/*
 * Serializes a request that puts a hero into a defense slot, given by the integers SlotId and
 * HeroId.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AssignHeroToDefenseRequestVOSerializer : BaseDataSerializer<AssignHeroToDefenseRequestVO>
	{
		public override AssignHeroToDefenseRequestVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				// Absent or null keys read as 0, while the write side always emits both keys for a
				// non-null request.
				int SlotId = (data.ContainsKey ("SlotId") && data.GetInt ("SlotId") != null) ? data.GetInt ("SlotId").Value : 0;
				int HeroId = (data.ContainsKey ("HeroId") && data.GetInt ("HeroId") != null) ? data.GetInt ("HeroId").Value : 0;
				return new AssignHeroToDefenseRequestVO (SlotId, HeroId);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AssignHeroToDefenseRequestVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("SlotId", data.SlotId);
				dataObject.AddInt ("HeroId", data.HeroId);
			}

			return dataObject;
		}
	}
}
