/*
 * Serializes a request that assigns a hero to a deck position, both given as integers.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AssignHeroToDeckServiceRequestVOSerializer : BaseDataSerializer<AssignHeroToDeckServiceRequestVO>
	{
		public override AssignHeroToDeckServiceRequestVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				// A missing or null HeroId or DeckPosition reads as 0, so an empty payload cannot
				// be told apart from hero 0 at position 0.
				int HeroId = (data.ContainsKey ("HeroId") && data.GetInt ("HeroId") != null) ? data.GetInt ("HeroId").Value : 0;
				int DeckPosition = (data.ContainsKey ("DeckPosition") && data.GetInt ("DeckPosition") != null) ? data.GetInt ("DeckPosition").Value : 0;
				return new AssignHeroToDeckServiceRequestVO (HeroId, DeckPosition);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AssignHeroToDeckServiceRequestVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("HeroId", data.HeroId);
				dataObject.AddInt ("DeckPosition", data.DeckPosition);
			}

			return dataObject;
		}
	}
}
