/*
 * Converts a battle setup between BattleVO and IDataObject. It covers the defender's name and map,
 * trophy stakes, the defensive and offensive minion and stone settings, the defending heroes and
 * the reward. Integer and float fields fall back to 0 when the key is missing or has no value. The
 * map, lootable resources and hero entries are delegated to UserMapVOSerializer,
 * ResourcesVOSerializer and UserHeroVOSerializer. ToIDataObject writes every key that
 * FromIDataObject reads, so both methods must keep the same key spelling.
 */
namespace BriroTia
{
	using System;
	using Zendenor;
	using UnityEngine;

	public class BattleVOSerializer : BaseDataSerializer<BattleVO>
	{
		public BattleVOSerializer ()
		{
		}

		public override BattleVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				String defenderName = data.GetString ("DefenderName");
				// The "Map" sub-object is fetched with no ContainsKey check and passed straight to
				// UserMapVOSerializer.
				UserMapVO map = new UserMapVOSerializer ().FromIDataObject (data.GetDataObject ("Map"));
				// The guard gives 0 when a key is absent or holds no integer. A battle without
				// "ScoutTime", "DefenderTrophies" or "Duration" therefore reads each of them as 0.
				int scoutTime = (data.ContainsKey ("ScoutTime") && data.GetInt ("ScoutTime").HasValue) ? data.GetInt ("ScoutTime").Value : 0;
				int defenderTrophies = (data.ContainsKey ("DefenderTrophies") && data.GetInt ("DefenderTrophies").HasValue) ? data.GetInt ("DefenderTrophies").Value : 0;
				int potentialTrophiesGain = (data.ContainsKey ("PotentialTrophiesGain") && data.GetInt ("PotentialTrophiesGain").HasValue) ? data.GetInt ("PotentialTrophiesGain").Value : 0;
				int potentialTrophiesLoss = (data.ContainsKey ("PotentialTrophiesLoss") && data.GetInt ("PotentialTrophiesLoss").HasValue) ? data.GetInt ("PotentialTrophiesLoss").Value : 0;
				int environmentId = (data.ContainsKey ("EnvironmentId") && data.GetInt ("EnvironmentId").HasValue) ? data.GetInt ("EnvironmentId").Value : 0;
				int defensiveMinionsId = (data.ContainsKey ("DefensiveMinionsId") && data.GetInt ("DefensiveMinionsId").HasValue) ? data.GetInt ("DefensiveMinionsId").Value : 0;
				int defensiveMinionsLevel = (data.ContainsKey ("DefensiveMinionsLevel") && data.GetInt ("DefensiveMinionsLevel").HasValue) ? data.GetInt ("DefensiveMinionsLevel").Value : 0;
				// Lootable resources are read the same way as the map: the sub-object goes to the
				// nested serializer with no key check.
				ResourcesVO lootableResources = new ResourcesVOSerializer ().FromIDataObject (data.GetDataObject ("LootableResources"));
				int pveMapId = (data.ContainsKey ("PveMapId") && data.GetInt ("PveMapId").HasValue) ? data.GetInt ("PveMapId").Value : 0;
				int duration = (data.ContainsKey ("Duration") && data.GetInt ("Duration").HasValue) ? data.GetInt ("Duration").Value : 0;
				int defensiveMinionStoneId = (data.ContainsKey ("DefensiveMinionStoneId") && data.GetInt ("DefensiveMinionStoneId").HasValue) ? data.GetInt ("DefensiveMinionStoneId").Value : 0;
				int defensiveStoneLevel = (data.ContainsKey ("DefensiveStoneLevel") && data.GetInt ("DefensiveStoneLevel").HasValue) ? data.GetInt ("DefensiveStoneLevel").Value : 0;
				int offensiveMinionStoneId = (data.ContainsKey ("OffensiveMinionStoneId") && data.GetInt ("OffensiveMinionStoneId").HasValue) ? data.GetInt ("OffensiveMinionStoneId").Value : 0;
				int offensiveStoneLevel = (data.ContainsKey ("OffensiveStoneLevel") && data.GetInt ("OffensiveStoneLevel").HasValue) ? data.GetInt ("OffensiveStoneLevel").Value : 0;
				// The variable ending in ListList holds the raw stored entries, and
				// defensiveUserHeroList holds the converted heroes. An absent key gives an empty
				// hero list, so the list is never null after reading.
				System.Collections.Generic.List<UserHeroVO> defensiveUserHeroList = null;
				System.Collections.Generic.List<IDataObject> defensiveUserHeroListList = data.GetDataObjectList ("DefensiveUserHeroList");
				if (defensiveUserHeroListList != null) {
					int count = defensiveUserHeroListList.Count;
					defensiveUserHeroList = new System.Collections.Generic.List<UserHeroVO> (count);
					for (int i = 0; i < count; i++) {
						// A new UserHeroVOSerializer is created for each hero entry, and the
						// results are added in stored order.
						defensiveUserHeroList.Add (new UserHeroVOSerializer ().FromIDataObject (defensiveUserHeroListList[i]));
					}
				} else {
					defensiveUserHeroList = new System.Collections.Generic.List<UserHeroVO> ();
				}
				int rewardHeroId = (data.ContainsKey ("RewardHeroId") && data.GetInt ("RewardHeroId").HasValue) ? data.GetInt ("RewardHeroId").Value : 0;
				int rewardTokenAmount = (data.ContainsKey ("RewardTokenAmount") && data.GetInt ("RewardTokenAmount").HasValue) ? data.GetInt ("RewardTokenAmount").Value : 0;
				// PanDuration is the only float here. It falls back to 0.0f under the same two
				// checks as the integers.
				float panDuration = (data.ContainsKey ("PanDuration") && data.GetFloat ("PanDuration").HasValue) ? data.GetFloat ("PanDuration").Value : 0.0f;
				// There are twenty positional arguments, most of them int. Their order must match
				// BattleVO's constructor exactly, because a swap between two int arguments would
				// still compile.
				return new BattleVO (
                    defenderName,
                    map,
                    scoutTime,
                    defenderTrophies,
                    potentialTrophiesGain,
                    potentialTrophiesLoss,
                    environmentId,
                    defensiveMinionsId,
                    defensiveMinionsLevel,
                    lootableResources,
                    pveMapId,
                    duration,
                    defensiveMinionStoneId,
                    defensiveStoneLevel,
                    offensiveMinionStoneId,
                    offensiveStoneLevel,
                    defensiveUserHeroList,
                    rewardHeroId,
                    rewardTokenAmount,
                    panDuration
                    );
			}
			return null;
		}

		public override IDataObject ToIDataObject (BattleVO data)
		{
			// A null battle gives an empty DataObject rather than null.
			IDataObject dataObject = new DataObject ();
			if (data != null) {
				dataObject.AddString ("DefenderName", data.DefenderName);
				// The map is written as a nested object under "Map", which is the key the read
				// side expects.
				dataObject.AddDataObject ("Map", new UserMapVOSerializer ().ToIDataObject (data.Map));
				dataObject.AddInt ("ScoutTime", data.ScoutTime);
				dataObject.AddInt ("DefenderTrophies", data.DefenderTrophies);
				dataObject.AddInt ("PotentialTrophiesGain", data.PotentialTrophiesGain);
				dataObject.AddInt ("PotentialTrophiesLoss", data.PotentialTrophiesLoss);
				dataObject.AddInt ("EnvironmentId", data.EnvironmentId);
				dataObject.AddInt ("DefensiveMinionsId", data.DefensiveMinionsId);
				dataObject.AddInt ("DefensiveMinionsLevel", data.DefensiveMinionsLevel);
				// The lootable resources are written as a nested object under "LootableResources",
				// mirroring the read side.
				dataObject.AddDataObject ("LootableResources", new ResourcesVOSerializer ().ToIDataObject (data.LootableResources));
				dataObject.AddInt ("PveMapId", data.PveMapId);
				dataObject.AddInt ("Duration", data.Duration);
				dataObject.AddInt ("DefensiveMinionStoneId", data.DefensiveMinionStoneId);
				dataObject.AddInt ("DefensiveStoneLevel", data.DefensiveStoneLevel);
				dataObject.AddInt ("OffensiveMinionStoneId", data.OffensiveMinionStoneId);
				dataObject.AddInt ("OffensiveStoneLevel", data.OffensiveStoneLevel);
				System.Collections.Generic.List<IDataObject> defensiveUserHeroListList = new System.Collections.Generic.List<IDataObject> ();
				// Count is read directly on DefensiveUserHeroList. Reading always produces a
				// non-null list here.
				for (int j = 0, count = data.DefensiveUserHeroList.Count; j < count; j++) {
					defensiveUserHeroListList.Add (new UserHeroVOSerializer ().ToIDataObject (data.DefensiveUserHeroList [j]));
				}
				// The converted heroes are stored as one list under "DefensiveUserHeroList", the
				// same key the reader looks up.
				dataObject.AddDataObjectList ("DefensiveUserHeroList", defensiveUserHeroListList);
				dataObject.AddInt ("RewardHeroId", data.RewardHeroId);
				dataObject.AddInt ("RewardTokenAmount", data.RewardTokenAmount);
				dataObject.AddFloat ("PanDuration", data.PanDuration);
			}
			return dataObject;
		}
	}
}
