/*
 * Zenject signal carrying a PopupType, wrapped in Ref, that selects which popup to show.
 */
using Zenject;

namespace BriroTia
{
    public class ShowPopupCommand : Signal<ShowPopupCommand, Ref<PopupType>>
    {
    }
}
