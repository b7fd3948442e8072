/*
 * Shows the player level-up fullscreen. The content is initialised, the new-level sound plays, and
 * the popup is shown by type with no title.
 */
using ModelSignal;
using Zenject;

namespace BriroTia
{
    public class ShowLevelUpPlayerFullScreenCommandHandler
	{
		[Inject]
		PopupManager manager;
		[Inject]
		LevelUpPlayerFullscreenContent levelUpFullscreenContent;
		[Inject]
		PlayerModel playerModel;
		[Inject]
		AudioManager audioManager;
		[Inject]
		UpdateReachAchivement UpdateReachAchivementTrigger;

		/// <summary>
		/// Execute the command to open the popup
		/// </summary>
		public void Execute()
		{
			levelUpFullscreenContent.Init();
			audioManager.PlaySound(AudioList.NewLevelReached);
			manager.Show(levelUpFullscreenContent.GetType());
			// The achievement update signal is fired only after the popup has been shown, so
			// anything listening to it runs with the fullscreen already on screen.
			UpdateReachAchivementTrigger.Fire();
		}
    }
}
