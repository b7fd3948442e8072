/*
 * Zenject signal with no arguments for the planet list fullscreen.
 */
using Zenject;

namespace BriroTia
{
	public class ShowPlanetListFullScreenCommand : Signal<ShowPlanetListFullScreenCommand> { }
}
