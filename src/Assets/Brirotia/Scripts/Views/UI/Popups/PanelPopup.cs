/*
 * Popup shell whose Type reports the Panel slot; everything else is inherited.
 */
namespace BriroTia
{
    public class PanelPopup : BasePopup
    {
        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }
    }
}
