/*
 * Shows the shield warning popup. The confirm callback and remaining shield time go into the
 * content before it is displayed under a localized title.
 */
using Zenject;

namespace BriroTia
{
    public class ShowShieldWarningSmallCommandHandler
    {
        [Inject]
        ShieldWarningSmallContent shieldWarningSmallContent;
        [Inject]
        PlayerModel playerModel;
        [Inject]
        PopupManager manager;

        public void Execute(System.Action positiveAction, Ref<int> shieldTimeRemaining)
        {
            shieldWarningSmallContent.Init(positiveAction, shieldTimeRemaining);

            manager.Show(shieldWarningSmallContent.GetType(), "RC_GENERAL_PANEL_178".ToLocalizedString());
        }
    }
}
