/*
 * Immutable daily reward entry that exposes Id for IIdentifiableItemVO. It pairs a resource reward
 * with a hero reward given as an id and a count, plus a league, a sort order and an availability
 * flag. Every value is set once in the constructor.
 */
namespace BriroTia
{
    public class DailyRewardVO : IIdentifiableItemVO
    {
        #region Fields

        private readonly int id;
        private readonly int leagueId;
        /// <summary>
        /// Only stored here; this class does not sort anything by it.
        /// </summary>
        private readonly int sortOrder;
        private readonly bool isAvailable;
        /// <summary>
        /// Kept by reference, so Reward returns the same instance the constructor received.
        /// </summary>
        private readonly ResourcesVO reward;
        private readonly int heroRewardId;
        private readonly int heroRewardCount;

        #endregion

        #region Constructors

        public DailyRewardVO(int id, int leagueId, int sortOrder, bool isAvailable, ResourcesVO reward, int heroRewardId, int heroRewardCount)
        {
            this.id = id;
            this.leagueId = leagueId;
            this.sortOrder = sortOrder;
            this.isAvailable = isAvailable;
            this.reward = reward;
            this.heroRewardId = heroRewardId;
            this.heroRewardCount = heroRewardCount;
        }

        #endregion

        #region Properties

        public int Id              { get { return id; } }
        public int LeagueId        { get { return leagueId; } }
        public int SortOrder       { get { return sortOrder; } }
        public bool IsAvailable    { get { return isAvailable; } }
        public ResourcesVO Reward  { get { return reward; } }
        public int HeroRewardId    { get { return heroRewardId; } }
        public int HeroRewardCount { get { return heroRewardCount; } }

        #endregion
    }
}
