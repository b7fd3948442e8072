/*
 * Zenject signal with no arguments that asks for the player level-up fullscreen popup.
 */
using Zenject;
namespace BriroTia
{
	public class ShowLevelUpPlayerFullScreenCommand : Signal<ShowLevelUpPlayerFullScreenCommand> { }
}
