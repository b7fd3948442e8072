/*
 * Shows the hero level-up fullscreen. The screen block is lifted, the content is initialised with
 * the hero id, the upgrade sound plays, and the popup is shown with no title.
 */
using UISignal;
using Zenject;

namespace BriroTia
{
    public class ShowLevelUpHeroFullScreenCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        LevelUpHeroFullscreenContent levelUpHeroFullscreenContent;
        [Inject]
        AudioManager audioManager;
        [Inject]
        BlockScreenSignal blockScreenSignal;

        /// <summary>
        /// Execute the command to open the popup
        /// </summary>
        public void Execute(Ref<int> heroId)
        {
			// The block is lifted first, so the fullscreen is not left behind a blocked screen.
			blockScreenSignal.Fire(false);
            levelUpHeroFullscreenContent.Init(heroId);
            audioManager.PlaySound(AudioList.HeroUpgrade);
            manager.Show(levelUpHeroFullscreenContent.GetType(), string.Empty, false);
        }
    }
}
