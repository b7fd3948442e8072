/*
 * Stores a ServerVO as one int under UTCTime, which reads back as 0 when the key is missing or
 * holds no int value.
 */
namespace BriroTia
{
	using Zendenor;

	public class ServerVOSerializer: BaseDataSerializer<ServerVO>
	{
		public ServerVOSerializer()
		{
		}

		public override ServerVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				int utcTime;
				if( data.ContainsKey( "UTCTime" ) && data.GetInt( "UTCTime" ).HasValue )
				{
					// The time is an int on both the read and write sides, so it is limited to the
					// Int32 range.
					utcTime = (data.GetInt( "UTCTime" ).Value);
				}
				else
				{
					utcTime = (0);
				}

				return new ServerVO( utcTime );
			}


			return null;
		}

		public override IDataObject ToIDataObject(ServerVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddInt("UTCTime", data.UTCTime);

			}

			return result;
		}
	}
}
