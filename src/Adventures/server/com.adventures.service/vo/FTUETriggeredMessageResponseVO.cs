/*
 * Service response carrying the TutorialVO exposed as FTUE; the single reference is set in the
 * constructor.
 */
namespace BriroTia
{
    public class FTUETriggeredMessageResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly TutorialVO ftue;

        #endregion

        #region Constructors

        public FTUETriggeredMessageResponseVO(TutorialVO ftue)
        {
            this.ftue = ftue;
        }

        #endregion

        #region Properties

        public TutorialVO FTUE { get { return ftue; } }

        #endregion
    }
}
