/*
 * Zenject signal carrying two callbacks for the no-crate-reward warning popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowNoCrateRewardWarningPopupCommand : Signal<ShowNoCrateRewardWarningPopupCommand, System.Action, System.Action>
    {

    }
}
