/*
 * Serializes the reply to adding a building, which carries one slot. In both directions the nested
 * "Slot" data object is handed to SlotVOSerializer.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AddBuildingResponseVOSerializer : BaseDataSerializer<AddBuildingResponseVO>
	{
		public override AddBuildingResponseVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				// The nested slot gets no ContainsKey check; whatever GetDataObject returns is
				// passed straight to SlotVOSerializer.
				BriroTia.SlotVO Slot = new SlotVOSerializer ().FromIDataObject (data.GetDataObject ("Slot"));
				return new AddBuildingResponseVO (Slot);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AddBuildingResponseVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddDataObject ("Slot", new SlotVOSerializer ().ToIDataObject (data.Slot));
			}

			return dataObject;
		}
	}
}
