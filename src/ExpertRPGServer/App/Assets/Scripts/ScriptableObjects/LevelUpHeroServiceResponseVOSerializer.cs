/*
 * Serializes a level-up response that carries only the HeroId. A missing or null HeroId reads as
 * 0, null input reads as null, and a null response writes an empty data object.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LevelUpHeroServiceResponseVOSerializer : BaseDataSerializer<LevelUpHeroServiceResponseVO>
	{
		public override LevelUpHeroServiceResponseVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				int HeroId = (data.ContainsKey ("HeroId") && data.GetInt ("HeroId") != null) ? data.GetInt ("HeroId").Value : 0;
				return new LevelUpHeroServiceResponseVO (HeroId);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LevelUpHeroServiceResponseVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("HeroId", data.HeroId);
			}

			return dataObject;
		}
	}
}
