/*
 * Carries one PVE mission's data: its id, campaign and dependency ids, name and description,
 * environment id, sort order, UI position, reward resources, reward hero id, reward token amount,
 * stars, and locked and completed flags. The constructor sets all fifteen fields in declaration
 * order. After that, only the reward, stars, locked and completed flags, and reward token amount
 * can change, through their setters; every other field is readonly. One instance can therefore be
 * updated in place instead of being rebuilt, and PVEChangedMessage carries such an instance.
 */
namespace BriroTia
{
    public class PVEMissionVO
    {

        #region Fields

        private readonly int id;

        /// <summary>
        /// Mutable. The constructor stores the caller's ResourcesVO reference as it is, so both
        /// share one object until the Reward setter replaces it.
        /// </summary>
        private ResourcesVO reward;

        /// <summary>
        /// Stored as passed. This class does no lookup or validation on it.
        /// </summary>
        private readonly int dependencyid;

        private readonly int campaignid;

        /// <summary>
        /// One of the few fields that can be written after construction. No range is enforced when
        /// it is assigned.
        /// </summary>
        private int stars;

        private readonly string name;

        /// <summary>
        /// The locked and completed flags are independent booleans. Nothing here keeps them
        /// consistent, so a mission can be both locked and completed if set that way.
        /// </summary>
        private bool islocked;

        private bool iscompleted;

        private readonly int sortorder;

        private readonly int environmentid;

        /// <summary>
        /// The x and y positions are plain ints stored as given, with no bounds applied.
        /// </summary>
        private readonly int uipositionx;

        private readonly int uipositiony;

        private readonly string description;

        private readonly int rewardheroid;

        /// <summary>
        /// Mutable, unlike rewardheroid above it, which is readonly. The amount can change while
        /// the reward hero stays fixed.
        /// </summary>
        private int rewardtokenamount;

        #endregion

        #region Constructors

        /// <summary>
        /// Takes fifteen positional arguments in field order. Several int parameters sit side by
        /// side (dependencyid and campaignid; sortorder, environmentid and the two UI positions),
        /// so swapping two of them compiles without any error.
        /// </summary>
        public PVEMissionVO(int id, ResourcesVO reward, int dependencyid, int campaignid, int stars, string name, bool islocked, bool iscompleted, int sortorder, int environmentid, int uipositionx, int uipositiony, string description, int rewardheroid, int rewardtokenamount)
        {
            this.id = id;
            this.reward = reward;
            this.dependencyid = dependencyid;
            this.campaignid = campaignid;
            this.stars = stars;
            this.name = name;
            this.islocked = islocked;
            this.iscompleted = iscompleted;
            this.sortorder = sortorder;
            this.environmentid = environmentid;
            this.uipositionx = uipositionx;
            this.uipositiony = uipositiony;
            this.description = description;
            this.rewardheroid = rewardheroid;
            this.rewardtokenamount = rewardtokenamount;
        }

        #endregion

        #region Properties

        public int Id
        {
            get
            {
                return id;
            }
        }

        public ResourcesVO Reward
        {
            get
            {
                return reward;
            }
            set
            {
                reward = value;
            }
        }

        public int DependencyId
        {
            get
            {
                return dependencyid;
            }
        }

        public int CampaignId
        {
            get
            {
                return campaignid;
            }
        }

        public int Stars
        {
            get
            {
                return stars;
            }
            set
            {
                stars = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public bool IsLocked
        {
            get
            {
                return islocked;
            }
            set
            {
                islocked = value;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return iscompleted;
            }
            set
            {
                iscompleted = value;
            }
        }

        public int SortOrder
        {
            get
            {
                return sortorder;
            }
        }

        public int EnvironmentId
        {
            get
            {
                return environmentid;
            }
        }

        public int UIPositionX
        {
            get
            {
                return uipositionx;
            }
        }

        public int UIPositionY
        {
            get
            {
                return uipositiony;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        public int RewardHeroId
        {
            get
            {
                return rewardheroid;
            }
        }

        public int RewardTokenAmount
        {
            get
            {
                return rewardtokenamount;
            }
            set
            {
                rewardtokenamount = value;
            }
        }

        #endregion
        
    }
}
