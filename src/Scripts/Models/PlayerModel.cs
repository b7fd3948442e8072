/*
 * Holds the player's profile, currencies, timers, level progress and reward inbox, with reactive
 * properties for values that observers watch. Init copies a GetUserDataResponseVO into these
 * members and creates HasSetName, the new-structure and new-building lists and their flags, which
 * the constructor leaves null. UpdateLevelInfos tracks level and XP changes and marks a pending
 * level-up, which ConsumeLevelUp announces through the injected signal. The notification methods
 * keep each id list and its boolean flag in step. UpdateFirstTimeOfferTime derives an end time
 * from the server clock and shop data.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Zenject;

namespace BriroTia
{
    public class PlayerModel
    {
        [Inject] ModelSignal.PlayerLevelUpsignal playerLevelUpsignal;
        [Inject] ServerModel serverModel;
        [Inject] GameDataModel gameDataModel;
        LevelInfosVO levelInfos;

        public PlayerModel()
        {
            IsInit = false;
            XP = 0;
            XPGain = new ReactiveProperty<int>();
            Level = new ReactiveProperty<int>();
            ExperienceNeededForNextLevel = 0;
            Crowns = new ReactiveProperty<int>();
            PVECrowns = new ReactiveProperty<int>();
            PVOCrowns = new ReactiveProperty<int>();
            NextCrownCrateAvailability = new ReactiveProperty<int>();
            NextAdsCrateAvailability = new ReactiveProperty<int>();
            NextShopOfferAvailability = new ReactiveProperty<int>();

            NewBattleReports = new ReactiveProperty<int>();
            // Derived from NewBattleReports, so it becomes true whenever that count goes above 0
            // and false after MarkBattleReportsAsSeen.
            HasPendingBattleReports = this.NewBattleReports.Select(x => x > 0).ToReactiveProperty();
            UserName = new ReactiveProperty<string>();

            RewardsInbox = new List<RewardVO>();
        }

        public string UserId { get; private set; }
        public bool MustWatchLanding { get; set; }
        public ReactiveProperty<bool> IsNewStructure { get; private set; }
        public ReactiveProperty<bool> IsNewBuilding { get; private set; }
        public ReactiveProperty<string> UserName { get; private set; }
        public int TrophiesCount { get; set; }
        public int OldTrophiesCount { get; set; }
        public int LeaderboardPosition { get; set; }
        public int OldLeaderboardPosition { get; set; }
        public int NextDailyRewardAvailableTime { get; set; }
        public ReactiveProperty<int> NewBattleReports { get; private set; }
        public ReactiveProperty<bool> HasPendingBattleReports { get; private set; }
        public int CurrentLeague { get; private set; }
        public int PreviousLeague { get; set; }
        public int PendingLeagueReward { get; set; }
        public UserStatus UserStatus { get; private set; }
        public bool IsLevelUpPending { get; private set; }
        public int XP { get; private set; }
        public ReactiveProperty<int> XPGain { get; private set; }
        public ReactiveProperty<int> Level { get; private set; }
        public int ExperienceNeededForNextLevel { get; private set; }

        public int NextBonusCrateAvailableTime { get; set; }

        /// <summary>
        /// Reads the last stored LevelInfosVO, so it throws NullReferenceException until
        /// UpdateLevelInfos has run once.
        /// </summary>
        public ResourcesVO LevelUpReward => levelInfos.Reward;

        public ReactiveProperty<int> Crowns { get; private set; }
        public ReactiveProperty<int> PVECrowns { get; private set; }
        public ReactiveProperty<int> PVOCrowns { get; private set; }
        public ReactiveProperty<int> NextAdsCrateAvailability { get; set; }
        public ReactiveProperty<int> NextCrownCrateAvailability { get; set; }
        public ReactiveProperty<int> NextShopOfferAvailability { get; private set; }
        public int NextQuestDiscardAvailableTime { get; set; }
        public int ShieldEndTime { get; set; }
        public int DailyRewardCount { get; private set; }
        public List<RewardVO> RewardsInbox { get; private set; }
        public List<int> NewStructureIdList { get; private set; }
        public List<int> NewBuidingIdList { get; private set; }
        public int EnvironmentId { get; set; }
        public bool IsInit { get; private set; }
        public ReactiveProperty<bool> HasSetName { get; set; }
        public PlayerPermissions PlayerPermissions { get; private set; }
        public CrateVO QuestCrate { get; set; }
        public bool NoCrateRewardFullPopupShown { get; set; }
        public int FTUECompletionTime { get; set; }
        public int FirstTimeOfferEndTime { get; set; }
        public int VIPStatusEndTime { get; set; }

        public void Init(GetUserDataResponseVO data)
        {
            UserId = data.UserId;
            // An empty name is replaced by a localized default, while a null name is stored as is.
            UserName.Value = data.UserName == string.Empty ? "RC_GENERAL_UI_015".ToLocalizedString() : data.UserName;
            TrophiesCount = data.Trophies;
            // Both counts start equal, so a later change to TrophiesCount can be measured against
            // OldTrophiesCount.
            OldTrophiesCount = data.Trophies;
            LeaderboardPosition = data.LeaderboardPosition;
            Crowns.Value = data.Crowns;
            PVECrowns.Value = data.PVEStars;
            PVOCrowns.Value = data.PVOStars;
            NextCrownCrateAvailability.Value = data.NextCrownCrateAvailability;
            NextShopOfferAvailability.Value = data.NextShopOfferAvailability;
            NextAdsCrateAvailability.Value = data.NextAdsCrateAvailability;
            NextQuestDiscardAvailableTime = data.NextQuestDiscardAvailableTime;
            EnvironmentId = data.EnvironmentId;
            PlayerPermissions = data.Permissions;

            // HasSetName and the notification lists and flags below are new objects on every Init.
            // Subscriptions to earlier instances stop receiving values, and pending notifications
            // are dropped.
            HasSetName = new ReactiveProperty<bool>(data.HasSetName);
            DailyRewardCount = data.DailyRewardCount;
            NextDailyRewardAvailableTime = data.NextDailyRewardAvailableTime;

            PreviousLeague = data.PreviousLeagueId;
            CurrentLeague = data.LeagueId;
            PendingLeagueReward = data.PendingLeagueReward;
            UserStatus = data.UserStatus;

            NewStructureIdList = new List<int>();
            NewBuidingIdList = new List<int>();
            IsNewStructure = new ReactiveProperty<bool>();
            IsNewBuilding = new ReactiveProperty<bool>();
            QuestCrate = data.QuestCrate;
            ShieldEndTime = data.ShieldEndTime;
            NextBonusCrateAvailableTime = data.NextBonusCrateAvailableTime;
            MustWatchLanding = data.MustWatchLanding;

            VIPStatusEndTime = data.VIPStatusEndTime;
            FirstTimeOfferEndTime = data.FirstTimeOfferEndTime;
            FTUECompletionTime = data.FTUECompletionTime;
            
            // Keeps the list instance and replaces only its contents.
            this.RewardsInbox.Clear();
            this.AddRewards(data.RewardsInbox);

            // True when the loaded inbox already has an empty slot.
            NoCrateRewardFullPopupShown = CanPlayerEarnBattleCrate();

            this.IsInit = true;
        }

        /// <summary>
        /// The comparison is strict, so VIP ends at the second the server clock reaches
        /// VIPStatusEndTime.
        /// </summary>
        public bool IsVIP()
        {
            return VIPStatusEndTime > serverModel.UTCTime.Value;
        }

        /// <summary>
        /// A null RewardData marks an empty slot, which is the state UpdateReward leaves when given
        /// null.
        /// </summary>
        public bool CanPlayerEarnBattleCrate()
        {
            foreach (var reward in RewardsInbox)
            {
                if (reward.RewardData == null)
                {
                    return true;
                }
            }

            return false;
        }

        void AddRewards(IList<RewardVO> rewards)
        {
            foreach (var reward in rewards)
            {
                this.RewardsInbox.Add(reward);
            }
        }

        /// <summary>
        /// index is a list position, not a SlotIndex, and an index out of range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public RewardVO GetRewardAtIndex(int index)
        {
            return this.RewardsInbox[index];
        }

        /// <summary>
        /// True when any slot other than index has started opening and its EndOpeningTime is still
        /// after utcTime.
        /// </summary>
        public bool IsAnotherRewardOpening(int index, int utcTime)
        {
            foreach (var reward in RewardsInbox)
            {
                if (reward.SlotIndex != index)
                {
                    if (reward.OpenStarted && reward.EndOpeningTime > utcTime)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first started reward that is still opening. For example, EndOpeningTime 1000
        /// at currentTime 990 leaves 10 and is returned, but 1000 at 1000 is not.
        /// </summary>
        public RewardVO GetUnlockingCrate(int currentTime)
        {
            foreach (var reward in RewardsInbox)
            {
                float remainingTimeToOpen = reward.EndOpeningTime - currentTime;
                

                if (reward.OpenStarted && remainingTimeToOpen > 0)
                {
                    return reward;
                }
            }

            return null;
        }

        /// <summary>
        /// Changes only the first reward with this SlotIndex, and an unknown slot leaves the inbox
        /// untouched. A null value empties the slot.
        /// </summary>
        public void UpdateReward(int slotIndex, RewardVO value)
        {
            foreach (var reward in this.RewardsInbox)
            {
                if (reward.SlotIndex == slotIndex)
                {
                    if (value != null)
                    {
                        reward.OpenStarted = value.OpenStarted;
                        reward.EndOpeningTime = value.EndOpeningTime;
                        reward.RewardData = value.RewardData;
                    }
                    else
                    {
                        reward.OpenStarted = false;
                        reward.EndOpeningTime = 0;
                        reward.RewardData = null;
                    }

                    break;
                }
            }
        }

        public void UpdateCrownCrate(CrownCrateInfosVO data)
        {
            Crowns.Value = data.Crowns;
            PVECrowns.Value = data.PVEStars;
            PVOCrowns.Value = data.PVOStars;
            NextCrownCrateAvailability.Value = data.NextCrownCrateAvailability;
        }

        /// <summary>
        /// The signal fires before the flag is cleared, so handlers that run during Fire still see
        /// IsLevelUpPending as true.
        /// </summary>
        public void ConsumeLevelUp()
        {
            playerLevelUpsignal.Fire();
            IsLevelUpPending = false;
        }

        /// <summary>
        /// The first call only stores values. Later calls flag a pending level-up when the level
        /// rises and set XPGain to the XP difference, for example 150 - 120 = 30.
        /// </summary>
        public void UpdateLevelInfos(LevelInfosVO vo)
        {
            if (levelInfos != null && levelInfos.Level < vo.Level)
                IsLevelUpPending = true;

            ExperienceNeededForNextLevel = vo.ExperienceNeededForNextLevel;
            XP = vo.XP;
            Level.Value = vo.Level;
            if (levelInfos != null) XPGain.Value = vo.XP - levelInfos.XP;
            levelInfos = vo;
        }

        public void MarkBattleReportsAsSeen()
        {
            NewBattleReports.Value = 0;
        }

        /// <summary>
        /// Ignores repeated ids, and the flag ends true because the list then holds at least this
        /// id.
        /// </summary>
        public void AddNewStructureNotification(int templateId)
        {
            if (!NewStructureIdList.Contains(templateId))
                NewStructureIdList.Add(templateId);

            if (NewStructureIdList.Count > 0)
                IsNewStructure.Value = true;
            else
                IsNewStructure.Value = false;
        }

        /// <summary>
        /// The flag drops to false only once the last id has been removed.
        /// </summary>
        public void RemoveNewStructureNotification(int templateId)
        {
            NewStructureIdList.Remove(templateId);

            if (NewStructureIdList.Count <= 0)
                IsNewStructure.Value = false;
            else
                IsNewStructure.Value = true;
        }

        /// <summary>
        /// Follows the same rules as AddNewStructureNotification, for building ids and
        /// IsNewBuilding.
        /// </summary>
        public void AddNewBuildingNotification(int templateId)
        {
            if (!NewBuidingIdList.Contains(templateId))
                NewBuidingIdList.Add(templateId);

            if (NewBuidingIdList.Count > 0)
                IsNewBuilding.Value = true;
            else
                IsNewBuilding.Value = false;
        }

        public void RemoveNewBuildingNotification(int templateId)
        {
            NewBuidingIdList.Remove(templateId);

            if (NewBuidingIdList.Count <= 0)
                IsNewBuilding.Value = false;
            else
                IsNewBuilding.Value = true;
        }

        /// <summary>
        /// Single throws InvalidOperationException unless exactly one shop pack has the
        /// FirstTimeOffer purchase type; the end time is the server clock plus that pack's
        /// ValidityTime.
        /// </summary>
        public void UpdateFirstTimeOfferTime()
        {
            FirstTimeOfferEndTime = serverModel.UTCTime.Value +
                                    gameDataModel.ShopData.Packs.Single(o => o.PurchaseType == PurchaseType.FirstTimeOffer).ValidityTime;
        }
    }
}
