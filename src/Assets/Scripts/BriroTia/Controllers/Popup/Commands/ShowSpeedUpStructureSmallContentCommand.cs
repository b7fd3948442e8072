/*
 * Zenject signal carrying a remaining time and a structure id for the speed-up popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowSpeedUpStructureSmallContentCommand : Signal<ShowSpeedUpStructureSmallContentCommand, Ref<int>, Ref<int>>
    {

    }
}
