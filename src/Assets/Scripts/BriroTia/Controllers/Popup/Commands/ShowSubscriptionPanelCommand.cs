/*
 * Zenject signal with no arguments for the subscription panel.
 */
using Zenject;

namespace BriroTia
{
    public class ShowSubscriptionPanelCommand : Signal<ShowSubscriptionPanelCommand>
    {

    }
}
