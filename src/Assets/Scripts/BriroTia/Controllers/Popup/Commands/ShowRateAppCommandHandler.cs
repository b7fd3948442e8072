/*
 * Shows the small rate-app popup under a localized title. The content needs no setup first, and no
 * callbacks are passed to it here.
 */
using Zenject;

namespace BriroTia
{
    public class ShowRateAppCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        RateAppSmallContent rateAppSmallContent;

        public void Execute()
        {
            string title = "RC_GENERAL_PANEL_323".ToLocalizedString();

            manager.Show(rateAppSmallContent.GetType(), title);
        }
    }
}
