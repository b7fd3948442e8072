/*
 * Wraps one CrownCrateInfosVO snapshot as a service response; the reference is set once in the
 * constructor and read through a getter.
 */
namespace BriroTia
{
    public class CrownCrateChangedMessageResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly CrownCrateInfosVO crownCrateInfos;

        #endregion

        #region Constructors

        public CrownCrateChangedMessageResponseVO(CrownCrateInfosVO crownCrateInfos)
        {
            this.crownCrateInfos = crownCrateInfos;
        }

        #endregion

        #region Properties

        public CrownCrateInfosVO CrownCrateInfos { get { return crownCrateInfos; } }

        #endregion
    }
}
