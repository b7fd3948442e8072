/*
 * Request carrying an int type, a string token and an int value, all fixed by the constructor and
 * read through get-only properties.
 */
namespace BriroTia
{
    public class CheatServiceRequestVO : IServiceRequestVO
    {
        #region Fields

        /// <summary>
        /// A plain int, not an enum, so any number is accepted here.
        /// </summary>
        private readonly int type;
        private readonly string token;
        private readonly int value;

        #endregion

        #region Constructors

        public CheatServiceRequestVO(int type, string token, int value)
        {
            this.type = type;
            this.token = token;
            this.value = value;
        }

        #endregion

        #region Properties

        public int Type     { get { return type; } }
        public string Token { get { return token; } }
        public int Value    { get { return value; } }

        #endregion
    }
}
