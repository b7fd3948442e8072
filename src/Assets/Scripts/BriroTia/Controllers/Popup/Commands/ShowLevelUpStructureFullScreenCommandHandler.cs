/*
 * Shows the structure level-up fullscreen for a given structure id. The content is initialised
 * with the id before the popup manager shows it, with an empty title and false as the third Show
 * argument, as other fullscreen handlers here also pass.
 */
using UISignal;
using Zenject;

namespace BriroTia
{
    public class ShowLevelUpStructureFullScreenCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        LevelUpStructureFullscreenContent levelUpStructureFullscreenContent;

        /// <summary>
        /// Execute the command to open the popup
        /// </summary>
        public void Execute(Ref<int> id)
        {
            levelUpStructureFullscreenContent.Init(id);
            manager.Show(levelUpStructureFullscreenContent.GetType(), string.Empty, false);
        }
    }
}
