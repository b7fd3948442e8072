/*
 * Serializes an asset bundle manifest, which is a base URL plus a list of items. Each item is
 * converted by AssetBundleManifestItemVOSerializer. Reading and writing both walk the list by
 * index and create a new item serializer for each element.
 */
using System.Collections.Generic;
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AssetBundleManifestVOSerializer : BaseDataSerializer<AssetBundleManifestVO>
	{
		public override AssetBundleManifestVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				List<AssetBundleManifestItemVO> Items = null;
				List<IDataObject> ItemsObjects = data.GetDataObjectList ("Items");
				// A missing or null Items list gives an empty list, never null, so callers can
				// iterate the result directly.
				if (ItemsObjects != null) {
					int ItemsSize = ItemsObjects.Count;
					// Capacity is set to the incoming count. An entry that reads back as null is
					// still added, which keeps positions aligned.
					Items = new List<AssetBundleManifestItemVO> (ItemsSize);
					for (int i = 0; i < ItemsSize; i++) {
						Items.Add (new AssetBundleManifestItemVOSerializer ().FromIDataObject (ItemsObjects[i]));
					}
				} else {
					Items = new List<AssetBundleManifestItemVO> ();
				}
				string BaseUrl = data.GetString ("BaseUrl");
				return new AssetBundleManifestVO (Items, BaseUrl);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AssetBundleManifestVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				List<Zendenor.IDataObject> ItemsObjects = new List<Zendenor.IDataObject> ();
				// data.Items must be non-null here; a manifest produced by FromIDataObject always
				// meets this because reading never leaves Items null.
				for (int i = 0, ItemsSize = data.Items.Count; i < ItemsSize; i++) {
					ItemsObjects.Add (new AssetBundleManifestItemVOSerializer ().ToIDataObject (data.Items[i]));
				}
				dataObject.AddDataObjectList ("Items", ItemsObjects);
				dataObject.AddString ("BaseUrl", data.BaseUrl);
			}

			return dataObject;
		}
	}
}
