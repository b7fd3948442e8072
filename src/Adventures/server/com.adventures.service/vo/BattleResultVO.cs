/*
 * Bundles eleven values describing an outcome, including trophies, experience, looted resources,
 * crates, rewards and a pair of positions, set once by the constructor and read through get-only
 * properties. The crate and reward lists and the ResourcesVO are kept by reference, so the
 * caller's later changes to them show up here.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class BattleResultVO
    {
        #region Fields

        private readonly int trophies;
        private readonly bool isVictory;
        private readonly bool isLeft;
        private readonly ResourcesVO lootedResources;
        private readonly List<CrateOpeningVO> crates;
        private readonly int experience;
        /// <summary>
        /// Stored on its own rather than derived from oldPosition and newPosition, so old 5, new 3
        /// with false is kept exactly as passed; readers should not assume the flag matches the
        /// numbers.
        /// </summary>
        private readonly bool hasPositionChanged;
        private readonly int oldPosition;
        private readonly int newPosition;
        private readonly List<RewardVO> rewards;
        private readonly bool isMaxRewards;

        #endregion

        #region Constructors

        /// <summary>
        /// Takes every value with no validation; nulls for the lists or resources pass through and
        /// surface only when a reader uses them.
        /// </summary>
        public BattleResultVO(int trophies, bool isVictory, bool isLeft, ResourcesVO lootedResources, List<CrateOpeningVO> crates, int experience, bool hasPositionChanged, int oldPosition, int newPosition, List<RewardVO> rewards, bool isMaxRewards)
        {
            this.trophies = trophies;
            this.isVictory = isVictory;
            this.isLeft = isLeft;
            this.lootedResources = lootedResources;
            this.crates = crates;
            this.experience = experience;
            this.hasPositionChanged = hasPositionChanged;
            this.oldPosition = oldPosition;
            this.newPosition = newPosition;
            this.rewards = rewards;
            this.isMaxRewards = isMaxRewards;
        }

        #endregion

        #region Properties

        public int Trophies                { get { return trophies; } }
        public bool IsVictory              { get { return isVictory; } }
        public bool IsLeft                 { get { return isLeft; } }
        public ResourcesVO LootedResources { get { return lootedResources; } }
        public List<CrateOpeningVO> Crates { get { return crates; } }
        public int Experience              { get { return experience; } }
        public bool HasPositionChanged     { get { return hasPositionChanged; } }
        public int OldPosition             { get { return oldPosition; } }
        public int NewPosition             { get { return newPosition; } }
        public List<RewardVO> Rewards      { get { return rewards; } }
        public bool IsMaxRewards           { get { return isMaxRewards; } }

        #endregion
    }
}
