/*
 * Shows the battle selection fullscreen. The crate-opening handler fires this command when crate
 * rewards close.
 */
using Zenject;

namespace BriroTia
{
    public class ShowSelectBattleFullScreenCommandHandler
    {
		[Inject]
		PopupManager manager;
		[Inject]
		SelectBattleFullscreenContent content;

        public void Execute()
        {
			manager.Show(content.GetType(), string.Empty, false);
        }
    }
}
