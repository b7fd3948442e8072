/*
 * Opens the leaderboard panel. It fills the content with the player's current league, logs an
 * "Open_Ranking" analytics event, then asks the popup manager to show that content type with a
 * localized title.
 */
using Zendenor;
using Zenject;

namespace BriroTia
{
    public class ShowLeaderboardPanelCommandHandler
    {
        [Inject]
        LeaderboardPanelContent leaderboardPanelContent;
        [Inject]
        PopupManager manager;
        [Inject]
        IAnalyticsManager analyticsManager;
        [Inject]
        PlayerModel playerModel;

        public void Execute()
        {
            // The content is filled before the popup manager is asked to show it, so it appears
            // with the current league's data.
            leaderboardPanelContent.Show(playerModel.CurrentLeague);
            analyticsManager.LogEvent("Open_Ranking");
            manager.Show(leaderboardPanelContent.GetType(), "RC_GENERAL_PANEL_014".ToLocalizedString());
        }
    }
}
