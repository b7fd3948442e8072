/*
 * Shows the planet list fullscreen by type, with an empty title and false as the third Show
 * argument.
 */
using Zenject;

namespace BriroTia
{
    public class ShowPlanetListFullScreenCommandHandler
    {
        [Inject]
        PopupManager manager;
		[Inject]
		PlanetListFullscreenContent content;

        public void Execute()
        {
            manager.Show(content.GetType(), string.Empty, false);
        }
    }
}
