/*
 * Converts GetUserDataResponseVO to and from IDataObject. Reading pulls each flat field by key
 * with a default when absent. The "UserMap", "QuestCrate" and "UserActionsCounters" children go to
 * their own serializers, and the "RewardsInbox" and "PVEMissions" lists are rebuilt element by
 * element. Everything is then passed positionally to one constructor. Writing mirrors this,
 * emitting every key and storing enums as ints. The key strings and the constructor argument order
 * are the contract between the two directions and must change together.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
	public class GetUserDataResponseVOSerializer : BaseDataSerializer<GetUserDataResponseVO>
	{
		public GetUserDataResponseVOSerializer()
		{
		}

		/// <summary>
		/// Returns null only for null input. Otherwise a VO is always returned, and absent keys
		/// become defaults rather than errors.
		/// </summary>
		override public GetUserDataResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				UserMapVO userMap = new UserMapVOSerializer().FromIDataObject(data.GetDataObject("UserMap"));
				// Strings are passed on exactly as GetString returns them, with no default
				// applied, unlike the int and bool fields.
				string userName = data.GetString("UserName");
				// Every int field follows this pattern: the value is used only when the key exists
				// and GetInt gives a non-null result, otherwise 0. An absent "Trophies" and an
				// explicit 0 therefore read the same.
				int trophies = data.ContainsKey("Trophies") && data.GetInt("Trophies") != null ? data.GetInt("Trophies").Value : 0;
				int leaderboardPosition = data.ContainsKey("LeaderboardPosition") && data.GetInt("LeaderboardPosition") != null ? data.GetInt("LeaderboardPosition").Value : 0;
				int crowns = data.ContainsKey("Crowns") && data.GetInt("Crowns") != null ? data.GetInt("Crowns").Value : 0;
				int nextCrownCrateAvailability = data.ContainsKey("NextCrownCrateAvailability") && data.GetInt("NextCrownCrateAvailability") != null ? data.GetInt("NextCrownCrateAvailability").Value : 0;
				string userId = data.GetString("UserId");
				int leagueId = data.ContainsKey("LeagueId") && data.GetInt("LeagueId") != null ? data.GetInt("LeagueId").Value : 0;
				int previousLeagueId = data.ContainsKey("PreviousLeagueId") && data.GetInt("PreviousLeagueId") != null ? data.GetInt("PreviousLeagueId").Value : 0;
				int pendingLeagueReward = data.ContainsKey("PendingLeagueReward") && data.GetInt("PendingLeagueReward") != null ? data.GetInt("PendingLeagueReward").Value : 0;
				// Enums are read as ints and cast. A missing "UserStatus" gives (UserStatus)0, and
				// an int with no named member still passes the cast.
				UserStatus userStatus = (UserStatus)(data.ContainsKey("UserStatus") && data.GetInt("UserStatus") != null ? data.GetInt("UserStatus").Value : 0);
				int battleReportWatchTime = data.ContainsKey("BattleReportWatchTime") && data.GetInt("BattleReportWatchTime") != null ? data.GetInt("BattleReportWatchTime").Value : 0;
				int nextShopOfferAvailability = data.ContainsKey("NextShopOfferAvailability") && data.GetInt("NextShopOfferAvailability") != null ? data.GetInt("NextShopOfferAvailability").Value : 0;
				int nextAdsCrateAvailability = data.ContainsKey("NextAdsCrateAvailability") && data.GetInt("NextAdsCrateAvailability") != null ? data.GetInt("NextAdsCrateAvailability").Value : 0;
				int environmentId = data.ContainsKey("EnvironmentId") && data.GetInt("EnvironmentId") != null ? data.GetInt("EnvironmentId").Value : 0;
				List<RewardVO> listOfRewardVO = null;
				List<IDataObject> listOfRewardVOUnmapped = data.GetDataObjectList("RewardsInbox");
				// A missing "RewardsInbox" list reads as an empty list, never null. Otherwise each
				// entry goes through its own RewardVOSerializer, keeping order, with the list
				// pre-sized to the entry count.
				if (listOfRewardVOUnmapped != null)
				{
					int listOfRewardVOUnmappedCount = listOfRewardVOUnmapped.Count;
					listOfRewardVO = new List<RewardVO>(listOfRewardVOUnmappedCount);
					for (int i = 0; i < listOfRewardVOUnmappedCount; ++i)
					{
						listOfRewardVO.Add(new RewardVOSerializer().FromIDataObject(listOfRewardVOUnmapped[i]));
					}
				}
				else
				{
					listOfRewardVO = new List<RewardVO>();
				}
				List<PVEMissionVO> pVEMissions = null;
				List<IDataObject> pVEMissionsUnmapped = data.GetDataObjectList("PVEMissions");
				// The same list rule applies to "PVEMissions": absent means empty, and present
				// means one PVEMissionVO per entry in the same order.
				if (pVEMissionsUnmapped != null)
				{
					int pVEMissionsUnmappedCount = pVEMissionsUnmapped.Count;
					pVEMissions = new List<PVEMissionVO>(pVEMissionsUnmappedCount);
					for (int i = 0; i < pVEMissionsUnmappedCount; ++i)
					{
						pVEMissions.Add(new PVEMissionVOSerializer().FromIDataObject(pVEMissionsUnmapped[i]));
					}
				}
				else
				{
					pVEMissions = new List<PVEMissionVO>();
				}
				int pVEStars = data.ContainsKey("PVEStars") && data.GetInt("PVEStars") != null ? data.GetInt("PVEStars").Value : 0;
				int nextQuestDiscardAvailableTime = data.ContainsKey("NextQuestDiscardAvailableTime") && data.GetInt("NextQuestDiscardAvailableTime") != null ? data.GetInt("NextQuestDiscardAvailableTime").Value : 0;
				// Permissions travels as a raw int and is cast to PlayerPermissions. Whatever int
				// was stored is kept as is, defaulting to 0 when absent.
				PlayerPermissions permissions = (PlayerPermissions)(data.ContainsKey("Permissions") && data.GetInt("Permissions") != null ? data.GetInt("Permissions").Value : 0);
				// Bool fields default to false when the key is missing or holds null.
				bool hasSetName = data.ContainsKey("HasSetName") && data.GetBoolean("HasSetName") != null ? data.GetBoolean("HasSetName").Value : false;
				// QuestCrate and UserActionsCounters are nested objects. What an absent child
				// produces is decided by CrateVOSerializer and UserActionsCountersVOSerializer.
				CrateVO questCrate = new CrateVOSerializer().FromIDataObject(data.GetDataObject("QuestCrate"));
				int shieldEndTime = data.ContainsKey("ShieldEndTime") && data.GetInt("ShieldEndTime") != null ? data.GetInt("ShieldEndTime").Value : 0;
				int nextDailyRewardAvailableTime = data.ContainsKey("NextDailyRewardAvailableTime") && data.GetInt("NextDailyRewardAvailableTime") != null ? data.GetInt("NextDailyRewardAvailableTime").Value : 0;
				int dailyRewardCount = data.ContainsKey("DailyRewardCount") && data.GetInt("DailyRewardCount") != null ? data.GetInt("DailyRewardCount").Value : 0;
				int pVOStars = data.ContainsKey("PVOStars") && data.GetInt("PVOStars") != null ? data.GetInt("PVOStars").Value : 0;
				int nextBonusCrateAvailableTime = data.ContainsKey("NextBonusCrateAvailableTime") && data.GetInt("NextBonusCrateAvailableTime") != null ? data.GetInt("NextBonusCrateAvailableTime").Value : 0;
				bool mustWatchLanding = data.ContainsKey("MustWatchLanding") && data.GetBoolean("MustWatchLanding") != null ? data.GetBoolean("MustWatchLanding").Value : false;
				UserActionsCountersVO userActionsCounters = new UserActionsCountersVOSerializer().FromIDataObject(data.GetDataObject("UserActionsCounters"));
				int vIPStatusEndTime = data.ContainsKey("VIPStatusEndTime") && data.GetInt("VIPStatusEndTime") != null ? data.GetInt("VIPStatusEndTime").Value : 0;
				int firstTimeOfferEndTime = data.ContainsKey("FirstTimeOfferEndTime") && data.GetInt("FirstTimeOfferEndTime") != null ? data.GetInt("FirstTimeOfferEndTime").Value : 0;
				int fTUECompletionTime = data.ContainsKey("FTUECompletionTime") && data.GetInt("FTUECompletionTime") != null ? data.GetInt("FTUECompletionTime").Value : 0;


				// Arguments are positional and many adjacent ones are ints, so swapping two would
				// still compile. This order must match the GetUserDataResponseVO constructor
				// exactly.
				return new GetUserDataResponseVO(userMap, userName, trophies, leaderboardPosition, crowns, nextCrownCrateAvailability, userId, leagueId, previousLeagueId, pendingLeagueReward, userStatus, battleReportWatchTime, nextShopOfferAvailability, nextAdsCrateAvailability, environmentId, listOfRewardVO, pVEMissions, pVEStars, nextQuestDiscardAvailableTime, permissions, hasSetName, questCrate, shieldEndTime, nextDailyRewardAvailableTime, dailyRewardCount, pVOStars, nextBonusCrateAvailableTime, mustWatchLanding, userActionsCounters, vIPStatusEndTime, firstTimeOfferEndTime, fTUECompletionTime);
			}

			return null;
		}

		/// <summary>
		/// Writes every field unconditionally, so reading the result back finds each flat key
		/// present and uses no defaults.
		/// </summary>
		override public IDataObject ToIDataObject(GetUserDataResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddDataObject("UserMap", new UserMapVOSerializer().ToIDataObject(data.UserMap));
				dataObject.AddString("UserName", data.UserName);
				dataObject.AddInt("Trophies", data.Trophies);
				dataObject.AddInt("LeaderboardPosition", data.LeaderboardPosition);
				dataObject.AddInt("Crowns", data.Crowns);
				dataObject.AddInt("NextCrownCrateAvailability", data.NextCrownCrateAvailability);
				dataObject.AddString("UserId", data.UserId);
				dataObject.AddInt("LeagueId", data.LeagueId);
				dataObject.AddInt("PreviousLeagueId", data.PreviousLeagueId);
				dataObject.AddInt("PendingLeagueReward", data.PendingLeagueReward);
				// Enums are written as their int values, the inverse of the casts in
				// FromIDataObject.
				dataObject.AddInt("UserStatus", (int)data.UserStatus);
				dataObject.AddInt("BattleReportWatchTime", data.BattleReportWatchTime);
				dataObject.AddInt("NextShopOfferAvailability", data.NextShopOfferAvailability);
				dataObject.AddInt("NextAdsCrateAvailability", data.NextAdsCrateAvailability);
				dataObject.AddInt("EnvironmentId", data.EnvironmentId);
				List<IDataObject> listOfRewardVOMapped = new List<IDataObject>();
				// RewardsInbox and PVEMissions must be non-null here, or Count throws. An empty
				// list writes an empty entry, which reads back as an empty list.
				int listOfRewardVOCount = data.RewardsInbox.Count;
				for (int i = 0; i < listOfRewardVOCount; ++i)
				{
					listOfRewardVOMapped.Add(new RewardVOSerializer().ToIDataObject(data.RewardsInbox[i]));
				}
				dataObject.AddDataObjectList("RewardsInbox", listOfRewardVOMapped);
				List<IDataObject> pVEMissionsMapped = new List<IDataObject>();
				int pVEMissionsCount = data.PVEMissions.Count;
				for (int i = 0; i < pVEMissionsCount; ++i)
				{
					pVEMissionsMapped.Add(new PVEMissionVOSerializer().ToIDataObject(data.PVEMissions[i]));
				}
				dataObject.AddDataObjectList("PVEMissions", pVEMissionsMapped);
				dataObject.AddInt("PVEStars", data.PVEStars);
				dataObject.AddInt("NextQuestDiscardAvailableTime", data.NextQuestDiscardAvailableTime);
				dataObject.AddInt("Permissions", (int)data.Permissions);
				dataObject.AddBoolean("HasSetName", data.HasSetName);
				// Nested children are written through the same serializer types used on the read
				// side, keeping the layout symmetric.
				dataObject.AddDataObject("QuestCrate", new CrateVOSerializer().ToIDataObject(data.QuestCrate));
				dataObject.AddInt("ShieldEndTime", data.ShieldEndTime);
				dataObject.AddInt("NextDailyRewardAvailableTime", data.NextDailyRewardAvailableTime);
				dataObject.AddInt("DailyRewardCount", data.DailyRewardCount);
				dataObject.AddInt("PVOStars", data.PVOStars);
				dataObject.AddInt("NextBonusCrateAvailableTime", data.NextBonusCrateAvailableTime);
				dataObject.AddBoolean("MustWatchLanding", data.MustWatchLanding);
				dataObject.AddDataObject("UserActionsCounters", new UserActionsCountersVOSerializer().ToIDataObject(data.UserActionsCounters));
				dataObject.AddInt("VIPStatusEndTime", data.VIPStatusEndTime);
				dataObject.AddInt("FirstTimeOfferEndTime", data.FirstTimeOfferEndTime);
				dataObject.AddInt("FTUECompletionTime", data.FTUECompletionTime);
			}

			return dataObject;
		}
	}
}
