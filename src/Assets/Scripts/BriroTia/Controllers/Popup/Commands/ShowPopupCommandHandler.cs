using Zenject;

namespace BriroTia
{
    public class ShowPopupCommandHandler
    {
        public void Execute(Ref<PopupType> popupType)
        {
           
        }
    }
}
