/*
 * Converts RewardVO to and from IDataObject. The id is kept as a string under _id, and the crate
 * contents are nested through CrateVOSerializer under RewardData. The slot index, end time and
 * started flag are scalars that default to 0 or false when missing.
 */
namespace BriroTia
{
	using Zendenor;

	public class RewardVOSerializer: BaseDataSerializer<RewardVO>
	{
		public RewardVOSerializer()
		{
		}

		public override RewardVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				string id = data.GetString("_id");

				int slotIndex;
				if( data.ContainsKey( "SlotIndex" ) && data.GetInt( "SlotIndex" ).HasValue )
				{
					slotIndex = (data.GetInt( "SlotIndex" ).Value);
				}
				else
				{
					slotIndex = (0);
				}

				// CrateVOSerializer receives whatever GetDataObject returns for RewardData, so
				// that serializer decides how a missing crate is handled.
				CrateVO rewardData = new CrateVOSerializer().FromIDataObject(data.GetDataObject("RewardData"));

				int endOpeningTime;
				// EndOpeningTime is read with GetInt and written with AddInt, so it holds whole
				// numbers only.
				if( data.ContainsKey( "EndOpeningTime" ) && data.GetInt( "EndOpeningTime" ).HasValue )
				{
					endOpeningTime = (data.GetInt( "EndOpeningTime" ).Value);
				}
				else
				{
					endOpeningTime = (0);
				}

				bool openStarted;
				if( data.ContainsKey( "OpenStarted" ) && data.GetBoolean( "OpenStarted" ).HasValue )
				{
					openStarted = (data.GetBoolean( "OpenStarted" ).Value);
				}
				else
				{
					openStarted = (false);
				}

				return new RewardVO( id,
									   slotIndex,
									   rewardData,
									   endOpeningTime,
									   openStarted );
			}


			return null;
		}

		public override IDataObject ToIDataObject(RewardVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddString("_id", data.Id);
				result.AddInt("SlotIndex", data.SlotIndex);
				result.AddDataObject("RewardData", new CrateVOSerializer().ToIDataObject(data.RewardData));
				result.AddInt("EndOpeningTime", data.EndOpeningTime);
				result.AddBoolean("OpenStarted", data.OpenStarted);

			}

			return result;
		}
	}
}
