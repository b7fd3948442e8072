/*
 * Zenject signal carrying a Ref<bool> flag for the update popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowUpdateCommand : Signal<ShowUpdateCommand, Ref<bool>>
    {

    }
}
