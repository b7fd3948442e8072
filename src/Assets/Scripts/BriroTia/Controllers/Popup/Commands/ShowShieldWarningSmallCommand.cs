/*
 * Zenject signal carrying a confirm callback and the remaining shield time.
 */
using Zenject;

namespace BriroTia
{
    public class ShowShieldWarningSmallCommand : Signal<ShowShieldWarningSmallCommand, System.Action, Ref<int>>
    {
    }
}
