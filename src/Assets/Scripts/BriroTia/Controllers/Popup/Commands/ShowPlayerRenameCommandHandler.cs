/*
 * Shows the player rename fullscreen content by type, with an empty title and false as the third
 * Show argument; nothing is initialised first.
 */
using Zenject;

namespace BriroTia
{
    public class ShowPlayerRenameCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        PlayerRenameFullScreenContent playerRenamePopup;

        public void Execute()
        {
            manager.Show(playerRenamePopup.GetType(), string.Empty, false);
        }
    }
}
