/*
 * Serializes a load-game-data request that carries no fields. Reading ignores all keys and only
 * checks for null, and writing always returns an empty data object.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
	public class LoadGameDataServiceRequestVOSerializer : BaseDataSerializer<LoadGameDataServiceRequestVO>
	{
		public override LoadGameDataServiceRequestVO FromIDataObject (IDataObject data)
		{
			if (data != null) {

				return new LoadGameDataServiceRequestVO ();
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LoadGameDataServiceRequestVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
			}

			return dataObject;
		}
	}
}
