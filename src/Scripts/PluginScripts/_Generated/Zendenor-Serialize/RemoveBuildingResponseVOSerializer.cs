/*
 * Wraps a single SlotVO under the key Slot and hands both directions to SlotVOSerializer.
 */
namespace BriroTia
{
	using Zendenor;

	public class RemoveBuildingResponseVOSerializer: BaseDataSerializer<RemoveBuildingResponseVO>
	{
		public RemoveBuildingResponseVOSerializer()
		{
		}

		public override RemoveBuildingResponseVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				// A null Slot object gives a null slot, because SlotVOSerializer returns null for
				// null input.
				SlotVO slot = new SlotVOSerializer().FromIDataObject(data.GetDataObject("Slot"));

				return new RemoveBuildingResponseVO( slot );
			}


			return null;
		}

		public override IDataObject ToIDataObject(RemoveBuildingResponseVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				// When data.Slot is null, SlotVOSerializer still returns an empty DataObject. The
				// stored Slot then reads back as a zeroed SlotVO, not as null.
				result.AddDataObject("Slot", new SlotVOSerializer().ToIDataObject(data.Slot));

			}

			return result;
		}
	}
}
