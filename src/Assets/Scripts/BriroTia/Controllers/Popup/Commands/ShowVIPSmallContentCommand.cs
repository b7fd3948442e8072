/*
 * Zenject signal with no arguments for the VIP popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowVIPSmallContentCommand : Signal<ShowVIPSmallContentCommand>
    {
    }
}
