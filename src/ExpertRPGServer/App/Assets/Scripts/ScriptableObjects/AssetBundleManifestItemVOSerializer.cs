/*
 * Serializes one entry of an asset bundle manifest. Its Url, Hash and Size are each kept as
 * strings on both sides.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AssetBundleManifestItemVOSerializer : BaseDataSerializer<AssetBundleManifestItemVO>
	{
		public override AssetBundleManifestItemVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				string Url = data.GetString ("Url");
				string Hash = data.GetString ("Hash");
				// Size is handled as a string, not a number, so nothing is parsed or defaulted
				// here; values pass through as GetString returns them.
				string Size = data.GetString ("Size");
				return new AssetBundleManifestItemVO (Url, Hash, Size);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AssetBundleManifestItemVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddString ("Url", data.Url);
				dataObject.AddString ("Hash", data.Hash);
				dataObject.AddString ("Size", data.Size);
			}

			return dataObject;
		}
	}
}
