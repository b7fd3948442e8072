/*
 * Converts a leaderboard response, made of a list of entries and a LeagueId, and hands each entry
 * to LeaderboardEntryVOSerializer under the key ListLeaderboardEntryVO. For non-null input,
 * reading always yields a non-null list; when the key gives no list, an empty one is used instead.
 */
using System.Collections.Generic;
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LeaderboardResponseVOSerializer : BaseDataSerializer<LeaderboardResponseVO>
	{
		public override LeaderboardResponseVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				List<LeaderboardEntryVO> ListLeaderboardEntryVO = null;
				List<IDataObject> ListLeaderboardEntryVOObjects = data.GetDataObjectList ("ListLeaderboardEntryVO");
				if (ListLeaderboardEntryVOObjects != null) {
					int ListLeaderboardEntryVOSSize = ListLeaderboardEntryVOObjects.Count;
					// Capacity is preset to the incoming count, and element order is kept, so
					// position i in the data object becomes entry i.
					ListLeaderboardEntryVO = new List<LeaderboardEntryVO> (ListLeaderboardEntryVOSSize);
					for (int i = 0; i < ListLeaderboardEntryVOSSize; i++) {
						// A null element in the incoming list becomes a null entry, since the
						// entry serializer returns null for null input.
						ListLeaderboardEntryVO.Add (new LeaderboardEntryVOSerializer ().FromIDataObject (ListLeaderboardEntryVOObjects[i]));
					}
				} else {
					ListLeaderboardEntryVO = new List<LeaderboardEntryVO> ();
				}
				int LeagueId = (data.ContainsKey ("LeagueId") && data.GetInt ("LeagueId") != null) ? data.GetInt ("LeagueId").Value : 0;
				return new LeaderboardResponseVO (ListLeaderboardEntryVO, LeagueId);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LeaderboardResponseVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				List<Zendenor.IDataObject> ListLeaderboardEntryVOObjects = new List<Zendenor.IDataObject> ();
				// Count is read directly, so ListLeaderboardEntryVO must be non-null on the
				// response being written. A null entry becomes an empty data object, which reads
				// back as an entry with zero ints.
				for (int i = 0, ListLeaderboardEntryVOSSize = data.ListLeaderboardEntryVO.Count; i < ListLeaderboardEntryVOSSize; i++) {
					ListLeaderboardEntryVOObjects.Add (new LeaderboardEntryVOSerializer ().ToIDataObject (data.ListLeaderboardEntryVO[i]));
				}
				dataObject.AddDataObjectList ("ListLeaderboardEntryVO", ListLeaderboardEntryVOObjects);
				dataObject.AddInt ("LeagueId", data.LeagueId);
			}

			return dataObject;
		}
	}
}
