/*
 * Zenject signal carrying a confirm callback for the victory-cap popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowVictoryCapReachedSmallCommand : Signal<ShowVictoryCapReachedSmallCommand, System.Action>
    {
    }
}
