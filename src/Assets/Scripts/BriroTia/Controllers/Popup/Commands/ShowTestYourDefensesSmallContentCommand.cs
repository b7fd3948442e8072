/*
 * Zenject signal with no arguments for the test-your-defenses popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowTestYourDefensesSmallContentCommand : Signal<ShowTestYourDefensesSmallContentCommand>
    {
    }
}
