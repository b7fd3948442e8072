/*
 * Zenject signal with no arguments for the rate-app popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowRateAppCommand : Signal<ShowRateAppCommand>
    {

    }
}
