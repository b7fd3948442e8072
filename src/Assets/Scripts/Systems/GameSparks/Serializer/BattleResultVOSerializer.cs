/*
 * Converts battle results between BattleResultVO and IDataObject. Scalar fields fall back to 0 or
 * false when absent. Looted resources, crates and rewards go through their own nested serializers.
 * FromIDataObject always returns non-null crate and reward lists, and ToIDataObject reads Count on
 * both of those lists. The write method uses the same key names as the read method, so the two
 * must change together.
 */
namespace BriroTia
{
	using System;
	using Zendenor;
	using UnityEngine;

	public class BattleResultVOSerializer : BaseDataSerializer<BattleResultVO>
	{
		public BattleResultVOSerializer ()
		{
		}

		public override BattleResultVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				// A key that is absent or has no integer value gives 0. For example, a result
				// without "Trophies" reads as 0 trophies, and a result without "IsVictory" reads
				// as false.
				int trophies = (data.ContainsKey ("Trophies") && data.GetInt ("Trophies").HasValue) ? data.GetInt ("Trophies").Value : 0;
				Boolean isVictory = (data.ContainsKey ("IsVictory") && data.GetBoolean ("IsVictory").HasValue) ? data.GetBoolean ("IsVictory").Value : false;
				Boolean isLeft = (data.ContainsKey ("IsLeft") && data.GetBoolean ("IsLeft").HasValue) ? data.GetBoolean ("IsLeft").Value : false;
				// "LootedResources" is fetched without a ContainsKey check, and whatever comes
				// back is handed to ResourcesVOSerializer.
				ResourcesVO lootedResources = new ResourcesVOSerializer ().FromIDataObject (data.GetDataObject ("LootedResources"));
				// An absent "Crates" key gives an empty list. Otherwise each stored entry becomes
				// one CrateOpeningVO, kept in stored order.
				System.Collections.Generic.List<CrateOpeningVO> crates = null;
				System.Collections.Generic.List<IDataObject> cratesList = data.GetDataObjectList ("Crates");
				if (cratesList != null) {
					int count = cratesList.Count;
					crates = new System.Collections.Generic.List<CrateOpeningVO> (count);
					for (int i = 0; i < count; i++) {
						crates.Add (new CrateOpeningVOSerializer ().FromIDataObject (cratesList[i]));
					}
				} else {
					crates = new System.Collections.Generic.List<CrateOpeningVO> ();
				}
				int experience = (data.ContainsKey ("Experience") && data.GetInt ("Experience").HasValue) ? data.GetInt ("Experience").Value : 0;
				Boolean hasPositionChanged = (data.ContainsKey ("HasPositionChanged") && data.GetBoolean ("HasPositionChanged").HasValue) ? data.GetBoolean ("HasPositionChanged").Value : false;
				// OldPosition and NewPosition default to 0 on their own. Nothing here ties them to
				// HasPositionChanged.
				int oldPosition = (data.ContainsKey ("OldPosition") && data.GetInt ("OldPosition").HasValue) ? data.GetInt ("OldPosition").Value : 0;
				int newPosition = (data.ContainsKey ("NewPosition") && data.GetInt ("NewPosition").HasValue) ? data.GetInt ("NewPosition").Value : 0;
				System.Collections.Generic.List<RewardVO> rewards = null;
				// Rewards follow the same pattern as crates: one RewardVO per stored entry, or an
				// empty list when the key is absent.
				System.Collections.Generic.List<IDataObject> rewardsList = data.GetDataObjectList ("Rewards");
				if (rewardsList != null) {
					int count = rewardsList.Count;
					rewards = new System.Collections.Generic.List<RewardVO> (count);
					for (int i = 0; i < count; i++) {
						rewards.Add (new RewardVOSerializer ().FromIDataObject (rewardsList[i]));
					}
				} else {
					rewards = new System.Collections.Generic.List<RewardVO> ();
				}
				Boolean isMaxRewards = (data.ContainsKey ("IsMaxRewards") && data.GetBoolean ("IsMaxRewards").HasValue) ? data.GetBoolean ("IsMaxRewards").Value : false;
				// The arguments are positional and must match BattleResultVO's constructor order.
				// Swapping two of the ints or two of the booleans would compile without notice.
				return new BattleResultVO (
                    trophies,
                    isVictory,
                    isLeft,
                    lootedResources,
                    crates,
                    experience,
                    hasPositionChanged,
                    oldPosition,
                    newPosition,
                    rewards,
                    isMaxRewards
                    );
			}
			return null;
		}

		public override IDataObject ToIDataObject (BattleResultVO data)
		{
			// A null result gives back an empty DataObject, not null.
			IDataObject dataObject = new DataObject ();
			if (data != null) {
				dataObject.AddInt ("Trophies", data.Trophies);
				dataObject.AddBoolean ("IsVictory", data.IsVictory);
				dataObject.AddBoolean ("IsLeft", data.IsLeft);
				dataObject.AddDataObject ("LootedResources", new ResourcesVOSerializer ().ToIDataObject (data.LootedResources));
				System.Collections.Generic.List<IDataObject> cratesList = new System.Collections.Generic.List<IDataObject> ();
				// Each loop declares its own j inside its own for statement, so the crates loop
				// and the rewards loop do not share state.
				for (int j = 0, count = data.Crates.Count; j < count; j++) {
					cratesList.Add (new CrateOpeningVOSerializer ().ToIDataObject (data.Crates [j]));
				}
				dataObject.AddDataObjectList ("Crates", cratesList);
				dataObject.AddInt ("Experience", data.Experience);
				dataObject.AddBoolean ("HasPositionChanged", data.HasPositionChanged);
				dataObject.AddInt ("OldPosition", data.OldPosition);
				dataObject.AddInt ("NewPosition", data.NewPosition);
				System.Collections.Generic.List<IDataObject> rewardsList = new System.Collections.Generic.List<IDataObject> ();
				for (int j = 0, count = data.Rewards.Count; j < count; j++) {
					rewardsList.Add (new RewardVOSerializer ().ToIDataObject (data.Rewards [j]));
				}
				// Rewards are written as a list of converted objects under "Rewards", which
				// matches the key FromIDataObject reads.
				dataObject.AddDataObjectList ("Rewards", rewardsList);
				dataObject.AddBoolean ("IsMaxRewards", data.IsMaxRewards);
			}
			return dataObject;
		}
	}
}
