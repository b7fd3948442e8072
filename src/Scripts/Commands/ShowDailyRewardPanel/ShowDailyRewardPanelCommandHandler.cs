/*
 * Initialises the daily rewards content with the player's current league, then shows it under a
 * localized title with a false flag.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowDailyRewardPanelCommandHandler
	{
		[Inject] private PopupManager manager;
		[Inject] private PlayerModel playerModel;
		[Inject] DailyRewardsPanelContent content;

		public void Execute()
		{
			content.Init(playerModel.CurrentLeague);
			string title = "RC_GENERAL_PANEL_339".ToLocalizedString();
			manager.Show(content.GetType(), title, false);
		}
	}
}
