/*
 * Zenject signal with no arguments for the small season-end popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowSeasonEndSmallContentCommand : Signal<ShowSeasonEndSmallContentCommand> { }
}
