namespace BriroTia
{
    /// <summary>
    /// Open reward service response.
    /// </summary>
    public class OpenRewardServiceResponseVO : IServiceResponseVO
    {
        /// <summary>
        /// The crate here is a CrateOpeningVO, a different type from the CrateVO sent in the
        /// request.
        /// </summary>
        private readonly CrateOpeningVO crate;
        private readonly RewardVO reward;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name='crate'>Crate.</param>
        /// <param name='reward'>Reward.</param>
        public OpenRewardServiceResponseVO(CrateOpeningVO crate, RewardVO reward)
        {
            // Both references are stored as given. Either may be null, since nothing checks them.
            this.crate = crate;
            this.reward = reward;
        }

        /// <summary>
        /// Gets the crate.
        /// </summary>
        /// <value>The crate.</value>
        public CrateOpeningVO Crate                 { get { return crate; } }

        /// <summary>
        /// Gets the reward.
        /// </summary>
        /// <value>The reward.</value>
        public RewardVO Reward                      { get { return reward; } }
    }
}
