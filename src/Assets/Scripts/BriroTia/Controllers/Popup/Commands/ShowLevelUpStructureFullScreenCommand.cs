/*
 * Zenject signal that carries a structure id, wrapped in Ref<int>, to the structure level-up
 * fullscreen handler.
 */
using UISignal;
using Zenject;

namespace BriroTia
{
    public class ShowLevelUpStructureFullScreenCommand : Signal<ShowLevelUpStructureFullScreenCommand, Ref<int>>
    {

    }
}
