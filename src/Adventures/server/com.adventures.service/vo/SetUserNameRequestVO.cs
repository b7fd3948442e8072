/*
 * A service request carrying the requested name string, set once in the constructor. No trimming,
 * length or null check is applied here.
 */
namespace BriroTia
{
    public class SetUserNameRequestVO : IServiceRequestVO
    {
        #region Fields

        private readonly string name;

        #endregion

        #region Constructors

        public SetUserNameRequestVO(string name)
        {
            this.name = name;
        }

        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return name;
            }
        }

        #endregion
    }
}
