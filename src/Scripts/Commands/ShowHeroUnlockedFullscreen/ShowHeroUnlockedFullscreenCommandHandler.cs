/*
 * Initialises the hero-unlock fullscreen content with the hero, then shows it with an empty title.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowHeroUnlockedFullscreenCommandHandler
	{
		[Inject] private HeroUnlockFullscreenContent content;
		[Inject] private PopupManager manager;

		public void Execute(HeroVO heroVO)
		{
			content.Init(heroVO);
			manager.Show(content.GetType(), string.Empty, false);
		}
	}
}
