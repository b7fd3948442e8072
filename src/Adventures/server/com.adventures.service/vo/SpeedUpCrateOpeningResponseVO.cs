/*
 * A service response pairing a CrateOpeningVO with a RewardVO, both readonly references from the
 * constructor. The RewardVO stays mutable through its own setters, so its opening state can still
 * change after this response is built.
 */
namespace BriroTia
{
    public class SpeedUpCrateOpeningResponseVO: IServiceResponseVO
    {
        
        #region Fields

        private readonly CrateOpeningVO crate;

        private readonly RewardVO reward;

        #endregion

        #region Constructors

        public SpeedUpCrateOpeningResponseVO(CrateOpeningVO crate, RewardVO reward)
        {
            this.crate = crate;
            this.reward = reward;
        }

        #endregion

        #region Properties

        public CrateOpeningVO Crate
        {
            get
            {
                return crate;
            }
        }

        public RewardVO Reward
        {
            get
            {
                return reward;
            }
        }

        #endregion

    }
}
