/*
 * Shows the structure speed-up popup. The remaining time and structure id go into the content
 * before the popup manager shows it under a localized title.
 */
using Zenject;

namespace BriroTia
{
    public class ShowSpeedUpStructureSmallContentCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        SpeedUpStructureSmallContent content;

        public void Execute(Ref<int> remainingTime, Ref<int> structureId)
        {
            content.Init(remainingTime, structureId);
            manager.Show(content.GetType(), "RC_GENERAL_PANEL_257".ToLocalizedString());
        }

    }
}
