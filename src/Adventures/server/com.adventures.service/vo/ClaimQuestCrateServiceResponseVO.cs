/*
 * Response carrying two objects set together by the constructor: a CrateOpeningVO exposed as Crate
 * and a separate CrateVO exposed as NewQuestCrate. The two are independent references; nothing
 * here links NewQuestCrate to Crate.Crate.
 */
namespace BriroTia
{
    public class ClaimQuestCrateServiceResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly CrateOpeningVO crate;
        private readonly CrateVO newQuestCrate;

        #endregion

        #region Constructors

        public ClaimQuestCrateServiceResponseVO(CrateOpeningVO crate, CrateVO newQuestCrate)
        {
            this.crate = crate;
            this.newQuestCrate = newQuestCrate;
        }

        #endregion

        #region Properties

        public CrateOpeningVO Crate  { get { return crate; } }
        public CrateVO NewQuestCrate { get { return newQuestCrate; } }

        #endregion
    }
}
