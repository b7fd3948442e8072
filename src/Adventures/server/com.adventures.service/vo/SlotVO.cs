/*
 * Describes one slot: a 3D position as three floats, the building in it with its level, a hero id
 * with a hero level, and a stone with its level and an active-stone end time. The position,
 * building id, id, level and hero id can be changed through setters. The hero level and the three
 * stone fields are readonly, so changing them needs a new SlotVO. RemoveBuildingResponseVO and
 * UpgradeBuildingResponseVO each carry one.
 */
namespace BriroTia
{
    public class SlotVO : IIdentifiableItemVO
    {
        #region Fields

        /// <summary>
        /// The three coordinates are floats with setters, so the position can be moved without
        /// rebuilding the slot.
        /// </summary>
        private float getx;

        private float gety;

        private float getz;

        private int buildingid;

        private int id;

        private int level;

        /// <summary>
        /// HeroId can be set, but HeroLevel is readonly. Assigning a new hero therefore keeps the
        /// old hero level until a new SlotVO replaces this one.
        /// </summary>
        private int heroid;

        private readonly int herolevel;

        private readonly int stoneid;

        /// <summary>
        /// Stored as a float, whereas RewardVO keeps its end time as an int.
        /// </summary>
        private readonly float activestoneendtime;

        private readonly int stonelevel;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameter order follows field order. The ints buildingid, id, level, heroid, herolevel
        /// and stoneid sit together, so a swap compiles without error.
        /// </summary>
        public SlotVO(float getx, float gety, float getz, int buildingid, int id, int level, int heroid, int herolevel, int stoneid, float activestoneendtime, int stonelevel)
        {
            this.getx = getx;
            this.gety = gety;
            this.getz = getz;
            this.buildingid = buildingid;
            this.id = id;
            this.level = level;
            this.heroid = heroid;
            this.herolevel = herolevel;
            this.stoneid = stoneid;
            this.activestoneendtime = activestoneendtime;
            this.stonelevel = stonelevel;
        }
        #endregion

        #region Properties

        public float GetX
        {
            get
            {
                return getx;
            }
            set
            {
                getx = value;
            }
        }

        public float GetY
        {
            get
            {
                return gety;
            }
            set
            {
                gety = value;
            }
        }

        public float GetZ
        {
            get
            {
                return getz;
            }
            set
            {
                getz = value;
            }
        }

        public int BuildingId
        {
            get
            {
                return buildingid;
            }
            set
            {
                buildingid = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public int Level
        {
            get
            {
                return level;
            }
            set
            {
                level = value;
            }
        }

        public int HeroId
        {
            get
            {
                return heroid;
            }
            set
            {
                heroid = value;
            }
        }

        public int HeroLevel
        {
            get
            {
                return herolevel;
            }
        }

        public int StoneId
        {
            get
            {
                return stoneid;
            }
        }

        public float ActiveStoneEndTime
        {
            get
            {
                return activestoneendtime;
            }
        }

        public int StoneLevel
        {
            get
            {
                return stonelevel;
            }
        }

        #endregion
    }
}
