/*
 * Zenject signal carrying the hero shown on the unlock fullscreen.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowHeroUnlockedFullscreenCommand : Signal<ShowHeroUnlockedFullscreenCommand, HeroVO> { }
}
