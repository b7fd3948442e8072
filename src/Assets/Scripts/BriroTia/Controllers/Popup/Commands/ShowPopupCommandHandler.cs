/*
 * Maps a PopupType to a popup and shows it through ShowPopupSignal rather than the popup manager.
 * Only StartSeason is handled; every other value does nothing.
 */
using Zenject;

namespace BriroTia
{
    public class ShowPopupCommandHandler
    {
        [Inject] private UISignal.ShowPopupSignal showPopupSignal;

        public void Execute(Ref<PopupType> popupType)
        {
            if ((PopupType)popupType == PopupType.StartSeason)
                showPopupSignal.Fire(typeof(StartSeasonSmallContent), string.Empty, false);
        }
    }
}
