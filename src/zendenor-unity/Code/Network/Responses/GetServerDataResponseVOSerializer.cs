/*
 * Converts GetServerDataResponseVO to and from IDataObject. The "Server" child goes through
 * ServerVOSerializer, while IsDebug, SeasonId and SeasonEndTime are flat keys.
 */
using Zendenor;

namespace BriroTia
{
	public class GetServerDataResponseVOSerializer : BaseDataSerializer<GetServerDataResponseVO>
	{
		public GetServerDataResponseVOSerializer()
		{
		}

		override public GetServerDataResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				ServerVO server = new ServerVOSerializer().FromIDataObject(data.GetDataObject("Server"));
				// Each flat value falls back when its key is missing or holds null: IsDebug
				// becomes false, and SeasonId and SeasonEndTime become 0. An object holding only
				// "Server" therefore reads as (server, false, 0, 0).
				bool isDebug = data.ContainsKey("IsDebug") && data.GetBoolean("IsDebug") != null ? data.GetBoolean("IsDebug").Value : false;
				int seasonId = data.ContainsKey("SeasonId") && data.GetInt("SeasonId") != null ? data.GetInt("SeasonId").Value : 0;
				int seasonEndTime = data.ContainsKey("SeasonEndTime") && data.GetInt("SeasonEndTime") != null ? data.GetInt("SeasonEndTime").Value : 0;


				return new GetServerDataResponseVO(server, isDebug, seasonId, seasonEndTime);
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetServerDataResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddDataObject("Server", new ServerVOSerializer().ToIDataObject(data.Server));
				// All three flat keys are always written, so reading this output back never hits
				// those defaults.
				dataObject.AddBoolean("IsDebug", data.IsDebug);
				dataObject.AddInt("SeasonId", data.SeasonId);
				dataObject.AddInt("SeasonEndTime", data.SeasonEndTime);
			}

			return dataObject;
		}
	}
}
