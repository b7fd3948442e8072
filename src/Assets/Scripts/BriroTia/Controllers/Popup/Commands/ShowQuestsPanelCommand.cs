/*
 * Zenject signal with no arguments for the quests panel.
 */
using Zenject;

namespace BriroTia
{
    public class ShowQuestsPanelCommand : Signal<ShowQuestsPanelCommand>
    {

    }
}
