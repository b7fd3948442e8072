/*
 * A service request carrying one readonly int index from the constructor. No range check is
 * applied, so any int, including a negative one, is stored as given.
 */
using System;

namespace BriroTia
{
    public class UpdateUserFTUERequestVO: IServiceRequestVO
    {
        #region Fields

        private readonly int index;

        #endregion

        #region Constructors

        public UpdateUserFTUERequestVO(int index)
        {
            this.index = index;
        }

        #endregion

        #region Properties

        public int Index
        {
            get
            {
                return index;
            }
        }

        #endregion
    }
}
