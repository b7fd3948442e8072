/*
 * An immutable record of a hero id, a 3D position as three floats, and a hero level id, all set
 * once in the constructor. It matches SlotVO's three position floats but, unlike SlotVO, nothing
 * in it can change after construction.
 */
namespace BriroTia
{
    public class TombstoneVO
    {
        #region Fields

        private readonly int heroid;

        private readonly float getx;

        private readonly float gety;

        private readonly float getz;

        private readonly int herolevelid;

        #endregion

        #region Constructors

        /// <summary>
        /// getx, gety and getz are adjacent float parameters, so a swapped coordinate compiles
        /// without error.
        /// </summary>
        public TombstoneVO(int heroid, float getx, float gety, float getz, int herolevelid)
        {
            this.heroid = heroid;
            this.getx = getx;
            this.gety = gety;
            this.getz = getz;
            this.herolevelid = herolevelid;
        }

        #endregion

        #region Properties

        public int HeroId
        {
            get
            {
                return heroid;
            }
        }

        public float GetX
        {
            get
            {
                return getx;
            }
        }

        public float GetY
        {
            get
            {
                return gety;
            }
        }

        public float GetZ
        {
            get
            {
                return getz;
            }
        }

        public int HeroLevelId
        {
            get
            {
                return herolevelid;
            }
        }
        #endregion
    }
}
