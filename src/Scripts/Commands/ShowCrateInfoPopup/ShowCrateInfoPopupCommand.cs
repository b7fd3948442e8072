/*
 * Zenject signal carrying a crate, a wrapped slot index and a wrapped info mode.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowCrateInfoPopupCommand : Signal<ShowCrateInfoPopupCommand, CrateVO, Ref<int>, Ref<CrateInfoMode>> { }
}
