/*
 * Converts a league definition between LeagueVO and IDataObject. It covers ints, two int lists, a
 * float and two nested ResourcesVO values, which ResourcesVOSerializer handles. Every key written
 * is read back under the same name, including the differently cased PvPCost and PVPBaseReward,
 * which must stay spelled exactly as they are because keys are matched by string. The constructor
 * takes fifteen arguments in the same order as the reads.
 */
using System.Collections.Generic;
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LeagueVOSerializer : BaseDataSerializer<LeagueVO>
	{
		public override LeagueVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				int Id = (data.ContainsKey ("Id") && data.GetInt ("Id") != null) ? data.GetInt ("Id").Value : 0;
				string DisplayName = data.GetString ("DisplayName");
				int SortOrder = (data.ContainsKey ("SortOrder") && data.GetInt ("SortOrder") != null) ? data.GetInt ("SortOrder").Value : 0;
				// DemotedThreshold and PromotedThreshold both default to 0 when missing, so a
				// league read without them has both thresholds at 0.
				int DemotedThreshold = (data.ContainsKey ("DemotedThreshold") && data.GetInt ("DemotedThreshold") != null) ? data.GetInt ("DemotedThreshold").Value : 0;
				int PromotedThreshold = (data.ContainsKey ("PromotedThreshold") && data.GetInt ("PromotedThreshold") != null) ? data.GetInt ("PromotedThreshold").Value : 0;
				int PromoteId = (data.ContainsKey ("PromoteId") && data.GetInt ("PromoteId") != null) ? data.GetInt ("PromoteId").Value : 0;
				int DemoteId = (data.ContainsKey ("DemoteId") && data.GetInt ("DemoteId") != null) ? data.GetInt ("DemoteId").Value : 0;
				int IconId = (data.ContainsKey ("IconId") && data.GetInt ("IconId") != null) ? data.GetInt ("IconId").Value : 0;
				// Nested resources are fetched with GetDataObject and handed to a new
				// ResourcesVOSerializer, so what a missing key produces depends on those two
				// calls.
				BriroTia.ResourcesVO PvPCost = new ResourcesVOSerializer ().FromIDataObject (data.GetDataObject ("PvPCost"));
				// Int lists skip the ContainsKey guard and are used exactly as GetIntList returns
				// them.
				List<int> RankCrateRewards = data.GetIntList ("RankCrateRewards");
				int BattleDuration = (data.ContainsKey ("BattleDuration") && data.GetInt ("BattleDuration") != null) ? data.GetInt ("BattleDuration").Value : 0;
				BriroTia.ResourcesVO PVPBaseReward = new ResourcesVOSerializer ().FromIDataObject (data.GetDataObject ("PVPBaseReward"));
				int EnvironmentId = (data.ContainsKey ("EnvironmentId") && data.GetInt ("EnvironmentId") != null) ? data.GetInt ("EnvironmentId").Value : 0;
				List<int> ComingSoonHeroes = data.GetIntList ("ComingSoonHeroes");
				// PanDuration is the only float field; it uses GetFloat with the same guard as the
				// ints, so a missing PanDuration reads as 0f.
				float PanDuration = (data.ContainsKey ("PanDuration") && data.GetFloat ("PanDuration") != null) ? data.GetFloat ("PanDuration").Value : 0;
				// Fifteen arguments; the ints PromoteId, DemoteId and IconId sit side by side, so
				// reordering them would compile but assign the values to the wrong fields.
				return new LeagueVO (Id, DisplayName, SortOrder, DemotedThreshold, PromotedThreshold, PromoteId, DemoteId, IconId, PvPCost, RankCrateRewards, BattleDuration, PVPBaseReward, EnvironmentId, ComingSoonHeroes, PanDuration);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LeagueVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("Id", data.Id);
				dataObject.AddString ("DisplayName", data.DisplayName);
				dataObject.AddInt ("SortOrder", data.SortOrder);
				dataObject.AddInt ("DemotedThreshold", data.DemotedThreshold);
				dataObject.AddInt ("PromotedThreshold", data.PromotedThreshold);
				dataObject.AddInt ("PromoteId", data.PromoteId);
				dataObject.AddInt ("DemoteId", data.DemoteId);
				dataObject.AddInt ("IconId", data.IconId);
				dataObject.AddDataObject ("PvPCost", new ResourcesVOSerializer ().ToIDataObject (data.PvPCost));
				dataObject.AddIntList ("RankCrateRewards", data.RankCrateRewards);
				dataObject.AddInt ("BattleDuration", data.BattleDuration);
				dataObject.AddDataObject ("PVPBaseReward", new ResourcesVOSerializer ().ToIDataObject (data.PVPBaseReward));
				dataObject.AddInt ("EnvironmentId", data.EnvironmentId);
				dataObject.AddIntList ("ComingSoonHeroes", data.ComingSoonHeroes);
				dataObject.AddFloat ("PanDuration", data.PanDuration);
			}

			return dataObject;
		}
	}
}
