/*
 * Converts SpeedUpCrateOpeningRequestVO, which holds one slot index, to and from IDataObject under
 * the key SlotIndex.
 */
namespace BriroTia
{
	using Zendenor;

	public class SpeedUpCrateOpeningRequestVOSerializer: BaseDataSerializer<SpeedUpCrateOpeningRequestVO>
	{
		public SpeedUpCrateOpeningRequestVOSerializer()
		{
		}

		public override SpeedUpCrateOpeningRequestVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				int slotIndex;
				// A missing or valueless SlotIndex reads as 0, the same as an explicit index of 0,
				// so the two cases cannot be told apart after reading.
				if( data.ContainsKey( "SlotIndex" ) && data.GetInt( "SlotIndex" ).HasValue )
				{
					slotIndex = (data.GetInt( "SlotIndex" ).Value);
				}
				else
				{
					slotIndex = (0);
				}

				return new SpeedUpCrateOpeningRequestVO( slotIndex );
			}


			return null;
		}

		public override IDataObject ToIDataObject(SpeedUpCrateOpeningRequestVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddInt("SlotIndex", data.SlotIndex);

			}

			return result;
		}
	}
}
