/*
 * Zenject signal carrying a leaderboard response to show as new standings.
 */
using Zenject;

namespace BriroTia
{
    public class ShowNewStandingsSmallContentCommand : Signal<ShowNewStandingsSmallContentCommand, LeaderboardResponseVO>
    {
    }
}
