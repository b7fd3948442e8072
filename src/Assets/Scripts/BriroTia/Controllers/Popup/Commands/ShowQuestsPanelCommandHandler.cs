/*
 * Shows the quests panel under a localized title. The content is not initialised here before it is
 * shown.
 */
using Zenject;

namespace BriroTia
{
    public class ShowQuestsPanelCommandCommandHandler
    {
        [Inject]
        QuestsPanelContent content;
        [Inject]
        PopupManager manager;

        public void Execute()
        {
            manager.Show(content.GetType(), "RC_GENERAL_BUTTON_021".ToLocalizedString());
        }
    }
}
