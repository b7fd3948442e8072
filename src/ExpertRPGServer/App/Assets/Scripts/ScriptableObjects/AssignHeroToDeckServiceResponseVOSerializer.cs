/*
 * Serializes the field-less reply to assigning a hero to the deck. Any non-null data object reads
 * as a new empty response, and writing always produces an empty data object.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AssignHeroToDeckServiceResponseVOSerializer : BaseDataSerializer<AssignHeroToDeckServiceResponseVO>
	{
		public override AssignHeroToDeckServiceResponseVO FromIDataObject (IDataObject data)
		{
			if (data != null) {

				return new AssignHeroToDeckServiceResponseVO ();
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AssignHeroToDeckServiceResponseVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
			}

			return dataObject;
		}
	}
}
