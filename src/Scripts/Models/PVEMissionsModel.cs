/*
 * Keeps the campaign mission list sorted by SortOrder and derives each dependent mission's
 * IsLocked from whether the mission named by its DependencyId is completed. Init loads, sorts and
 * applies that rule. Update merges one mission's server state and reapplies the rule to every
 * mission, and GetHighestUnlockedMission also reapplies it. HasEarnedTokens reports a one-shot
 * flag that Update raises when a mission's token reward drops to zero.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
    public class PVEMissionsModel
    {
        public List<PVEMissionVO> PVEMissions;
        /// <summary>
        /// A one-shot flag that Update raises and HasEarnedTokens clears.
        /// </summary>
        bool hasEarnedTokens;

        public PVEMissionsModel()
        {
            PVEMissions = new List<PVEMissionVO>();
        }

        public bool HasEarnedTokens()
        {
            // Reading clears the flag, so only the first call after a token drop returns true.
            var earnedTokens = hasEarnedTokens;
            hasEarnedTokens = false;
            return earnedTokens;
        }

        /// <summary>
        /// Refreshes IsLocked for dependent missions as a side effect, then returns the highest
        /// SortOrder among unlocked missions, or 0 when none is unlocked.
        /// </summary>
        public int GetHighestUnlockedMission()
        {
            var hightest = 0;

            foreach (var missionVO in PVEMissions)
            {
                if (missionVO.DependencyId > 0)
                {
                    var p = Get(missionVO.DependencyId);
                    // A mission is locked when its dependency is missing or not completed;
                    // missions with a DependencyId of 0 or less keep the IsLocked they were given.
                    missionVO.IsLocked = p == null || !p.IsCompleted;
                }

                if (!missionVO.IsLocked)
                {
                    hightest = Math.Max(hightest, missionVO.SortOrder);
                }
            }

            return hightest;
        }

        /// <summary>
        /// Uses Id rather than SortOrder and reads the stored IsLocked without recomputing it;
        /// returns -1 when every mission is locked or the list is empty.
        /// </summary>
        public int GetHighestUnlockedMissionWithoutRestriction()
        {
            var hightest = -1;

            foreach (var missionVO in PVEMissions)
            {
                if (!missionVO.IsLocked && missionVO.Id > hightest)
                {
                    hightest = missionVO.Id;
                }
            }

            return hightest;
        }

        /// <summary>
        /// Compares SortOrder with the argument, not Id, and returns false when no mission matches.
        /// </summary>
        public bool IsCampaignMissionCompleted(int missionId)
        {
            foreach (var mission in PVEMissions)
                if (mission.SortOrder == missionId)
                {
                    return mission.IsCompleted;
                }

            return false;
        }

        public void Init(IList<PVEMissionVO> list)
        {
            PVEMissions.Clear();
            PVEMissions.AddRange(list);
            IComparer<PVEMissionVO> PVEMissionsModelOrderingClass = new PVEMissionsModelOrderingClass();
            PVEMissions.Sort(PVEMissionsModelOrderingClass);

            foreach (var missionVO in PVEMissions)
            {
                if (missionVO.DependencyId > 0)
                {
                    var p = Get(missionVO.DependencyId);
                    missionVO.IsLocked = p == null || !p.IsCompleted;
                }
            }
        }

        /// <summary>
        /// Sorts a copy by UIPositionY, leaving PVEMissions in SortOrder.
        /// </summary>
        public IList<PVEMissionVO> GetPVEMissionOrderingByY()
        {
            var missions = new List<PVEMissionVO>(PVEMissions);
            IComparer<PVEMissionVO> PVEMissionOrderByYClass = new PVEMissionsModelOrderingByYClass();
            missions.Sort(PVEMissionOrderByYClass);
            return missions;
        }

        public PVEMissionVO Get(int id)
        {
            foreach (var missionVO in PVEMissions)
            {
                if (missionVO.Id == id)
                {
                    return missionVO;
                }
            }

            return null;
        }

        public void Update(PVEMissionVO vo)
        {
            var mission = Get(vo.Id);
            if (mission != null)
            {
                mission.IsCompleted = vo.IsCompleted;
                mission.Reward = vo.Reward;
                mission.Stars = vo.Stars;
                mission.IsLocked = vo.IsLocked;
                // A token reward that falls from above zero to zero, for example from 50 to 0,
                // raises the flag.
                if (mission.RewardTokenAmount > 0 && vo.RewardTokenAmount == 0)
                {
                    hasEarnedTokens = true;
                }

                mission.RewardTokenAmount = vo.RewardTokenAmount;

                // The received IsLocked only sticks on missions without a dependency; the rest are
                // recomputed, since completing this mission can change them.
                foreach (var missionVO in PVEMissions)
                {
                    if (missionVO.DependencyId > 0)
                    {
                        var p = Get(missionVO.DependencyId);
                        missionVO.IsLocked = p == null || !p.IsCompleted;
                    }
                }
            }
        }
    }

    public class PVEMissionsModelOrderingClass : IComparer<PVEMissionVO>
    {
        public int Compare(PVEMissionVO x, PVEMissionVO y)
        {
            return x.SortOrder.CompareTo(y.SortOrder);
        }
    }

    public class PVEMissionsModelOrderingByYClass : IComparer<PVEMissionVO>
    {
        public int Compare(PVEMissionVO x, PVEMissionVO y)
        {
            if (x == y)
                return 0;
            return x.UIPositionY.CompareTo(y.UIPositionY);
        }
    }
}
