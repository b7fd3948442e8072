/*
 * Parameterless Zenject signal that switches the view to the destroyed colony.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowDestroyedColonyCommand : Signal<ShowDestroyedColonyCommand> {}
}
