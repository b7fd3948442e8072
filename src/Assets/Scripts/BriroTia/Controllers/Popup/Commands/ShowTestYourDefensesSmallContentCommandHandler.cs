/*
 * Shows the small test-your-defenses popup. Its content is initialised first, then the popup
 * manager displays it under a localized title.
 */
using Zenject;

namespace BriroTia
{
    public class ShowTestYourDefensesSmallContentCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        TestYourDefensesSmallContent testYourDefensesSmallContent;

        public void Execute()
        {
            testYourDefensesSmallContent.Init();

            manager.Show(testYourDefensesSmallContent.GetType(), "RC_GENERAL_PANEL_086".ToLocalizedString());
        }
    }
}
