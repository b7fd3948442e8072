/*
 * A service response naming a PopupType. The value is set in the constructor and, unlike most
 * responses here, can be reassigned through its setter.
 */
namespace BriroTia
{
    public class ShowPopupResponseVO : IServiceResponseVO
    {
        #region Fields

        private PopupType popuptype;

        #endregion

        #region Constructors

        public ShowPopupResponseVO(PopupType popuptype)
        {
            this.popuptype = popuptype;
        }

        #endregion

        #region Properties

        public PopupType PopupType
        {
            get
            {
                return popuptype;
            }
            set
            {
                popuptype = value;
            }
        }

        #endregion

    }
}
