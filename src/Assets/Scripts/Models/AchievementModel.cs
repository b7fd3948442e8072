/*
 * Reports achievement progress to the social game service and stores in PlayerPrefs the last value
 * accepted for each achievement type. ValidateReachAchievements reads current totals from the
 * player, hero and mothership models, skipping any model not yet initialised.
 * ValidateIncrementalAchievements reads the counters passed in. Both go through Report, which
 * sends only the rise over the stored value.
 */
using UnityEngine;
using Zendenor;
using Zenject;

namespace BriroTia
{
    /// <summary>
    /// These integers are the ids passed to Exists and sent to the service, and they form the
    /// PlayerPrefs keys, so renumbering one detaches it from its stored progress.
    /// </summary>
    public enum AchievementType
    {
        PlayerLevel = 1,
        Trophies = 2,
        HeroesUnlocked = 3,
        TownHallLevel = 4,
        MultiplayerWon = 5,
        OperationsWon = 6,
        QuestsCompleted = 7,
        CratesOpened = 8,
        CardsCollected = 9,
        BuildingsDestroyed = 10
    }

    public class AchievementModel : DataModel<AchievementVO>
    {
        [Inject] private ISocialGameManager socialGameManager;
        [Inject] private PlayerModel playerModel;
        [Inject] private HeroModel heroModel;
        [Inject] private MothershipModel mothershipModel;

        public void ValidateReachAchievements()
        {
            if (playerModel.IsInit)
            {
                Report(AchievementType.PlayerLevel, playerModel.Level.Value);
                Report(AchievementType.Trophies, playerModel.TrophiesCount);
            }
            if (heroModel.IsInitialized)
            {
                Report(AchievementType.HeroesUnlocked, heroModel.GetUnlockedHeroesAmount());
            }
            if (mothershipModel.IsInit)
            {
                Report(AchievementType.TownHallLevel, mothershipModel.GetTownHallLevel());
            }
        }

        public void ValidateIncrementalAchievements(UserActionsCountersVO counters)
        {
            Report(AchievementType.MultiplayerWon, counters.MultiplayerWonAmount);
            Report(AchievementType.OperationsWon, counters.OperationsWonAmount);
            Report(AchievementType.QuestsCompleted, counters.QuestsCompletedAmount);
            Report(AchievementType.CratesOpened, counters.CratesOpenedAmount);
            Report(AchievementType.CardsCollected, counters.CardsCollectedAmount);
            Report(AchievementType.BuildingsDestroyed, counters.BuildingsDestroyedAmount);
        }

        private int GetReportedValue(AchievementType type)
        {
            // The key is "achievement_" plus the id, for example "achievement_4" for
            // TownHallLevel; it reads 0 when nothing is stored.
            return PlayerPrefs.GetInt("achievement_" + (int)type, 0);
        }

        private void Report(AchievementType type, int value)
        {
            int id = (int)type;
            int increment = value - GetReportedValue(type);
            // Returns when Exists(id) is false or the value is not above the stored one. For
            // example, stored 5 and value 8 sends an increment of 3, while value 5 sends nothing.
            if (!Exists(id) || increment <= 0)
            {
                return;
            }
            socialGameManager.ReportAchievementProgress(id.ToString(), increment, value, success =>
            {
                // The stored value is read again inside the callback, so a higher value saved by a
                // later report is not overwritten by this one.
                if (success && value > GetReportedValue(type))
                {
                    PlayerPrefs.SetInt("achievement_" + id, value);
                }
            });
        }
    }
}
