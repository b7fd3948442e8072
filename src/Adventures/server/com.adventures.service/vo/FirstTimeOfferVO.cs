/*
 * Holds one offer: a crate, a resources reward and an integer discount, fixed at construction and
 * exposed through read-only properties.
 */
namespace BriroTia
{
    public class FirstTimeOfferVO
    {
        #region Fields

        private readonly CrateVO crate;
        private readonly ResourcesVO reward;
        /// <summary>
        /// Kept as given; no range is checked or applied here.
        /// </summary>
        private readonly int discount;

        #endregion

        #region Constructors

        public FirstTimeOfferVO(CrateVO crate, ResourcesVO reward, int discount)
        {
            this.crate = crate;
            this.reward = reward;
            this.discount = discount;
        }

        #endregion

        #region Properties

        public CrateVO Crate      { get { return crate; } }
        public ResourcesVO Reward { get { return reward; } }
        public int Discount       { get { return discount; } }

        #endregion
    }
}
