/*
 * Zenject signal with no arguments that asks for the leaderboard panel to be shown.
 */
using Zenject;

namespace BriroTia
{
    public class ShowLeaderboardPanelCommand : Signal<ShowLeaderboardPanelCommand>
    {
    }
}
