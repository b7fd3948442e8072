/*
 * Shows the new-standings popup. The response's entry list and league id go into the content
 * before the popup manager displays it with a localized title.
 */
using Zenject;

namespace BriroTia
{
    public class ShowNewStandingsSmallContentCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        NewStandingsSmallContent content;

        public void Execute(LeaderboardResponseVO vo)
        {
            content.Show(vo.ListLeaderboardEntryVO, vo.LeagueId);
            manager.Show(content.GetType(), "RC_GENERAL_PANEL_165".ToLocalizedString());
        }
    }
}
