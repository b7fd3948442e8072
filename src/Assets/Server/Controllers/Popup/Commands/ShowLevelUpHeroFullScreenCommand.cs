/*
 * Zenject signal carrying a hero id for the hero level-up fullscreen.
 */
using UISignal;
using Zenject;

namespace BriroTia
{
    public class ShowLevelUpHeroFullScreenCommand : Signal<ShowLevelUpHeroFullScreenCommand, Ref<int>>
    {

    }
}
