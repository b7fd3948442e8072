/*
 * Zenject signal with no arguments for the rewards inbox panel.
 */
using Zenject;

namespace BriroTia
{
    public class ShowRewardsInboxPanelCommand : Signal<ShowRewardsInboxPanelCommand>
    {

    }
}
