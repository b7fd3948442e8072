/*
 * Converts a single leaderboard row between LeaderboardEntryVO and IDataObject.
 * LeaderboardResponseVOSerializer also calls it once for each element. Position, Trophies and
 * Level default to 0 when they are absent or null, while UserName and UserId come straight from
 * GetString.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LeaderboardEntryVOSerializer : BaseDataSerializer<LeaderboardEntryVO>
	{
		public override LeaderboardEntryVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				int Position = (data.ContainsKey ("Position") && data.GetInt ("Position") != null) ? data.GetInt ("Position").Value : 0;
				int Trophies = (data.ContainsKey ("Trophies") && data.GetInt ("Trophies") != null) ? data.GetInt ("Trophies").Value : 0;
				string UserName = data.GetString ("UserName");
				int Level = (data.ContainsKey ("Level") && data.GetInt ("Level") != null) ? data.GetInt ("Level").Value : 0;
				string UserId = data.GetString ("UserId");
				// Constructor order is Position, Trophies, UserName, Level, UserId; the two
				// leading ints would swap silently if these arguments were reordered.
				return new LeaderboardEntryVO (Position, Trophies, UserName, Level, UserId);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LeaderboardEntryVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("Position", data.Position);
				dataObject.AddInt ("Trophies", data.Trophies);
				dataObject.AddString ("UserName", data.UserName);
				dataObject.AddInt ("Level", data.Level);
				dataObject.AddString ("UserId", data.UserId);
			}

			return dataObject;
		}
	}
}
