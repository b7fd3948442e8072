using UISignal;
using Zenject;

namespace BriroTia
{
    public class ShowLevelUpStructureFullScreenCommand : Signal<ShowLevelUpHeroFullScreenCommand, Ref<int>>
    {

    }
}
