/*
 * Serializes a leaderboard request that carries only a LeagueId. A missing or null LeagueId reads
 * back as 0, and a null request writes an empty object that reads back as a request for league 0.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LeaderboardRequestVOSerializer : BaseDataSerializer<LeaderboardRequestVO>
	{
		public override LeaderboardRequestVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				int LeagueId = (data.ContainsKey ("LeagueId") && data.GetInt ("LeagueId") != null) ? data.GetInt ("LeagueId").Value : 0;
				return new LeaderboardRequestVO (LeagueId);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LeaderboardRequestVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("LeagueId", data.LeagueId);
			}

			return dataObject;
		}
	}
}
