/*
 * Serializes the empty reply to assigning a hero to defense. Null reads as null, and every input,
 * null or not, writes an empty data object.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AssignHeroToDefenseResponseVOSerializer : BaseDataSerializer<AssignHeroToDefenseResponseVO>
	{
		public override AssignHeroToDefenseResponseVO FromIDataObject (IDataObject data)
		{
			if (data != null) {

				return new AssignHeroToDefenseResponseVO ();
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AssignHeroToDefenseResponseVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
			}

			return dataObject;
		}
	}
}
