/*
 * Initialises the small season-end content, then shows it with a localized title and false as the
 * third Show argument.
 */
using Zenject;
using UnityEngine.SceneManagement;

namespace BriroTia
{
    public class ShowSeasonEndSmallContentCommandHandler
    {
        [Inject]
        SeasonEndSmallContent popup;
        [Inject]
        PopupManager manager;
        
        public void Execute()
        {
            popup.Init();

            manager.Show(popup.GetType(), "RC_GENERAL_PANEL_150".ToLocalizedString(), false);
        }
	}
}
