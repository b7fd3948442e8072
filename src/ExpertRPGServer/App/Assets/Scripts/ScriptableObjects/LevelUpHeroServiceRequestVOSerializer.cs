/*
 * Serializes a hero level-up request, with HeroId as an int and ConvertMissingResources as a
 * boolean.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LevelUpHeroServiceRequestVOSerializer : BaseDataSerializer<LevelUpHeroServiceRequestVO>
	{
		public override LevelUpHeroServiceRequestVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				int HeroId = (data.ContainsKey ("HeroId") && data.GetInt ("HeroId") != null) ? data.GetInt ("HeroId").Value : 0;
				// Booleans use GetBoolean with the same guard as ints, so an absent or null flag
				// reads as false. For example, an object holding only HeroId 7 yields (7, false).
				bool ConvertMissingResources = (data.ContainsKey ("ConvertMissingResources") && data.GetBoolean ("ConvertMissingResources") != null) ? data.GetBoolean ("ConvertMissingResources").Value : false;
				return new LevelUpHeroServiceRequestVO (HeroId, ConvertMissingResources);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LevelUpHeroServiceRequestVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("HeroId", data.HeroId);
				dataObject.AddBoolean ("ConvertMissingResources", data.ConvertMissingResources);
			}

			return dataObject;
		}
	}
}
