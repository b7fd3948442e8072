/*
 * Opens the last-week leaderboard panel: the injected panel content is given the player's current
 * league through Init, and only then does the popup manager show that content type under a
 * localized title, so the panel already has its league when it appears.
 */
using Zendenor;
using Zenject;

namespace BriroTia
{
    public class ShowLastWeekLeaderboardPanelCommandHandler
    {
        [Inject]
        LastWeekLeaderboardPanelContent lastWeekLeaderboardPanelContent;
        [Inject]
        PopupManager manager;
        [Inject]
        IAnalyticsManager analyticsManager;
        [Inject]
        PlayerModel playerModel;

        public void Execute()
        {
            lastWeekLeaderboardPanelContent.Init(playerModel.CurrentLeague);
            manager.Show(lastWeekLeaderboardPanelContent.GetType(), "RC_GENERAL_PANEL_285".ToLocalizedString());
        }
    }
}
