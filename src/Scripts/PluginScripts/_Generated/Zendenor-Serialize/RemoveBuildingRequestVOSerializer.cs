/*
 * Converts RemoveBuildingRequestVO, which carries only a slot id, to and from IDataObject under
 * the key SlotId.
 */
namespace BriroTia
{
	using Zendenor;

	public class RemoveBuildingRequestVOSerializer: BaseDataSerializer<RemoveBuildingRequestVO>
	{
		public RemoveBuildingRequestVOSerializer()
		{
		}

		public override RemoveBuildingRequestVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				int slotId;
				// A missing or valueless SlotId gives 0, so a request read from an empty object
				// targets slot id 0 instead of failing.
				if( data.ContainsKey( "SlotId" ) && data.GetInt( "SlotId" ).HasValue )
				{
					slotId = (data.GetInt( "SlotId" ).Value);
				}
				else
				{
					slotId = (0);
				}

				return new RemoveBuildingRequestVO( slotId );
			}


			return null;
		}

		public override IDataObject ToIDataObject(RemoveBuildingRequestVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddInt("SlotId", data.SlotId);

			}

			return result;
		}
	}
}
