/*
 * Converts battle reports between BattleReportVO and the key-value IDataObject form, in both
 * directions, with each field stored under a fixed string key. FromIDataObject reads the scalar
 * fields with a guard that falls back to 0 or false. It rebuilds the tomb stone list one entry at
 * a time through TombstoneVOSerializer and hands the looted resources to ResourcesVOSerializer.
 * ToIDataObject writes the same keys back. A key renamed on one side must be renamed on the other,
 * including "_id", which maps to the Id property.
 */
namespace BriroTia
{
	using System;
	using Zendenor;
	using UnityEngine;

	/// <summary>
	/// Serializer for BattleReportVO, with a read method and a write method that mirror each other
	/// key for key.
	/// </summary>
	public class BattleReportVOSerializer : BaseDataSerializer<BattleReportVO>
	{
		public BattleReportVOSerializer ()
		{
		}

		public override BattleReportVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				String attackerName = data.GetString ("AttackerName");
				// Both checks are needed for each number. A missing key, or a key whose GetInt has
				// no value, gives 0, so a report without "AttackerLevel" is read as level 0.
				int attackerLevel = (data.ContainsKey ("AttackerLevel") && data.GetInt ("AttackerLevel").HasValue) ? data.GetInt ("AttackerLevel").Value : 0;
				int attackerTrophies = (data.ContainsKey ("AttackerTrophies") && data.GetInt ("AttackerTrophies").HasValue) ? data.GetInt ("AttackerTrophies").Value : 0;
				int endTime = (data.ContainsKey ("EndTime") && data.GetInt ("EndTime").HasValue) ? data.GetInt ("EndTime").Value : 0;
				int defenderTrophiesWon = (data.ContainsKey ("DefenderTrophiesWon") && data.GetInt ("DefenderTrophiesWon").HasValue) ? data.GetInt ("DefenderTrophiesWon").Value : 0;
				Boolean victory = (data.ContainsKey ("Victory") && data.GetBoolean ("Victory").HasValue) ? data.GetBoolean ("Victory").Value : false;
				// Strings and the heroes list are read without a ContainsKey guard, so whatever
				// the getter returns for an absent key is stored unchanged.
				System.Collections.Generic.List<int> heroes = data.GetIntList ("Heroes");
				float percentageDestroyed = (data.ContainsKey ("PercentageDestroyed") && data.GetFloat ("PercentageDestroyed").HasValue) ? data.GetFloat ("PercentageDestroyed").Value : 0.0f;
				int stars = (data.ContainsKey ("Stars") && data.GetInt ("Stars").HasValue) ? data.GetInt ("Stars").Value : 0;
				String attackerId = data.GetString ("AttackerId");
				String id = data.GetString ("_id");
				Boolean isRevenged = (data.ContainsKey ("IsRevenged") && data.GetBoolean ("IsRevenged").HasValue) ? data.GetBoolean ("IsRevenged").Value : false;
				// Both branches build a list, so TombStones is never null after reading. An absent
				// key gives an empty list, and three stored entries give a list of three in stored
				// order.
				System.Collections.Generic.List<TombstoneVO> tombStones = null;
				System.Collections.Generic.List<IDataObject> tombStonesList = data.GetDataObjectList ("TombStones");
				if (tombStonesList != null) {
					int count = tombStonesList.Count;
					tombStones = new System.Collections.Generic.List<TombstoneVO> (count);
					for (int i = 0; i < count; i++) {
						tombStones.Add (new TombstoneVOSerializer ().FromIDataObject (tombStonesList[i]));
					}
				} else {
					tombStones = new System.Collections.Generic.List<TombstoneVO> ();
				}
				// The "LootedResources" sub-object is passed to the nested serializer without a
				// key check.
				ResourcesVO lootedResources = new ResourcesVOSerializer ().FromIDataObject (data.GetDataObject ("LootedResources"));
				// The arguments are positional, so their order must follow BattleReportVO's
				// constructor. Many neighbouring arguments are int, so a swap would still compile.
				return new BattleReportVO (
                    attackerName,
                    attackerLevel,
                    attackerTrophies,
                    endTime,
                    defenderTrophiesWon,
                    victory,
                    heroes,
                    percentageDestroyed,
                    stars,
                    attackerId,
                    id,
                    isRevenged,
                    tombStones,
                    lootedResources
                    );
			}
			return null;
		}

		public override IDataObject ToIDataObject (BattleReportVO data)
		{
			// A null report yields an empty DataObject rather than null.
			IDataObject dataObject = new DataObject ();
			if (data != null) {
				dataObject.AddString ("AttackerName", data.AttackerName);
				dataObject.AddInt ("AttackerLevel", data.AttackerLevel);
				dataObject.AddInt ("AttackerTrophies", data.AttackerTrophies);
				dataObject.AddInt ("EndTime", data.EndTime);
				dataObject.AddInt ("DefenderTrophiesWon", data.DefenderTrophiesWon);
				dataObject.AddBoolean ("Victory", data.Victory);
				dataObject.AddIntList ("Heroes", data.Heroes);
				dataObject.AddFloat ("PercentageDestroyed", data.PercentageDestroyed);
				dataObject.AddInt ("Stars", data.Stars);
				dataObject.AddString ("AttackerId", data.AttackerId);
				dataObject.AddString ("_id", data.Id);
				dataObject.AddBoolean ("IsRevenged", data.IsRevenged);
				System.Collections.Generic.List<IDataObject> tombStonesList = new System.Collections.Generic.List<IDataObject> ();
				// Each tomb stone is converted by its own serializer instance. The results are
				// stored as one list under "TombStones", which is the shape FromIDataObject reads
				// back.
				for (int j = 0, count = data.TombStones.Count; j < count; j++) {
					tombStonesList.Add (new TombstoneVOSerializer ().ToIDataObject (data.TombStones [j]));
				}
				dataObject.AddDataObjectList ("TombStones", tombStonesList);
				dataObject.AddDataObject ("LootedResources", new ResourcesVOSerializer ().ToIDataObject (data.LootedResources));
			}
			return dataObject;
		}
	}
}
