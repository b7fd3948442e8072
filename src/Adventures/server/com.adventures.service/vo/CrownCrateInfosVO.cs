/*
 * Holds four integers about crown crates: the crown count, the next availability value and two
 * star counts. All four are fixed at construction and only read afterwards.
 */
namespace BriroTia
{
    public class CrownCrateInfosVO
    {
        #region Fields

        private readonly int crowns;
        /// <summary>
        /// Kept as a plain int with no unit conversion, so the value passes through exactly as
        /// given.
        /// </summary>
        private readonly int nextCrownCrateAvailability;
        private readonly int pveStars;
        private readonly int pvoStars;

        #endregion

        #region Constructors

        public CrownCrateInfosVO(int crowns, int nextCrownCrateAvailability, int pveStars, int pvoStars)
        {
            this.crowns = crowns;
            this.nextCrownCrateAvailability = nextCrownCrateAvailability;
            this.pveStars = pveStars;
            this.pvoStars = pvoStars;
        }

        #endregion

        #region Properties

        public int Crowns                     { get { return crowns; } }
        public int NextCrownCrateAvailability { get { return nextCrownCrateAvailability; } }
        public int PVEStars                   { get { return pveStars; } }
        public int PVOStars                   { get { return pvoStars; } }

        #endregion
    }
}
