/*
 * Zenject signal with no arguments for the battle selection fullscreen.
 */
using Zenject;

namespace BriroTia
{
	public class ShowSelectBattleFullScreenCommand : Signal<ShowSelectBattleFullScreenCommand> { }
}
