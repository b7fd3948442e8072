/*
 * Converts an asset resource description to and from a data object. It holds the Id, Path, bundle
 * name and AssetResourcesType, and the type is stored as its underlying integer.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AssetResourceVOSerializer : BaseDataSerializer<AssetResourceVO>
	{
		public override AssetResourceVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				int Id = (data.ContainsKey ("Id") && data.GetInt ("Id") != null) ? data.GetInt ("Id").Value : 0;
				string Path = data.GetString ("Path");
				// The enum travels as an int. A missing or null Type becomes the value numbered 0,
				// and any stored integer is cast without a range check, so it need not match a
				// declared member.
				BriroTia.AssetResourcesType Type = (data.ContainsKey ("Type") && data.GetInt ("Type") != null) ? (BriroTia.AssetResourcesType)data.GetInt ("Type").Value : (BriroTia.AssetResourcesType)0;
				string BundleName = data.GetString ("BundleName");
				return new AssetResourceVO (Id, Path, Type, BundleName);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AssetResourceVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("Id", data.Id);
				dataObject.AddString ("Path", data.Path);
				// This cast mirrors the read side, so the enum's numeric values must stay stable
				// for stored data to read back the same.
				dataObject.AddInt ("Type", (int)data.Type);
				dataObject.AddString ("BundleName", data.BundleName);
			}

			return dataObject;
		}
	}
}
