/*
 * Maps a request to add a building to and from a data object. The request holds the slot
 * coordinates X, Y and Z as floats, the building Id as an int, and a flag for converting missing
 * resources.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AddBuildingRequestVOSerializer : BaseDataSerializer<AddBuildingRequestVO>
	{
		public override AddBuildingRequestVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				// Each field falls back to its type's default (0, 0f or false) when the key is
				// absent or holds null, so a partial payload still yields a request.
				float SlotX = (data.ContainsKey ("SlotX") && data.GetFloat ("SlotX") != null) ? data.GetFloat ("SlotX").Value : 0;
				int BuildingId = (data.ContainsKey ("BuildingId") && data.GetInt ("BuildingId") != null) ? data.GetInt ("BuildingId").Value : 0;
				float SlotY = (data.ContainsKey ("SlotY") && data.GetFloat ("SlotY") != null) ? data.GetFloat ("SlotY").Value : 0;
				float SlotZ = (data.ContainsKey ("SlotZ") && data.GetFloat ("SlotZ") != null) ? data.GetFloat ("SlotZ").Value : 0;
				bool ConvertMissingResources = (data.ContainsKey ("ConvertMissingResources") && data.GetBoolean ("ConvertMissingResources") != null) ? data.GetBoolean ("ConvertMissingResources").Value : false;
				// Arguments go in the order SlotX, BuildingId, SlotY, SlotZ, flag, which is the
				// order in which ToIDataObject writes the keys.
				return new AddBuildingRequestVO (SlotX, BuildingId, SlotY, SlotZ, ConvertMissingResources);
			}

			return null;
		}

		/// <summary>
		/// A null request gives an empty data object rather than null.
		/// </summary>
		public override Zendenor.IDataObject ToIDataObject (AddBuildingRequestVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddFloat ("SlotX", data.SlotX);
				dataObject.AddInt ("BuildingId", data.BuildingId);
				dataObject.AddFloat ("SlotY", data.SlotY);
				dataObject.AddFloat ("SlotZ", data.SlotZ);
				dataObject.AddBoolean ("ConvertMissingResources", data.ConvertMissingResources);
			}

			return dataObject;
		}
	}
}
