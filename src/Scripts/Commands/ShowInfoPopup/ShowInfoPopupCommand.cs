/*
 * Zenject signal carrying a message and a wrapped close flag.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowInfoPopupCommand : Signal<ShowInfoPopupCommand, string, Ref<bool>> { }
}
