/*
 * A service response holding one readonly bool, Result, fixed at construction. No reason or
 * message comes with a false value.
 */
namespace BriroTia
{
    public class SetUserNameResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly bool result;

        #endregion

        #region Constructors

        public SetUserNameResponseVO(bool result)
        {
            this.result = result;
        }

        #endregion

        #region Properties

        public bool Result
        {
            get
            {
                return result;
            }
        }

        #endregion
    }
}
