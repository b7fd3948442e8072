/*
 * Parameterless Zenject signal that opens the daily rewards panel.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowDailyRewardPanelCommand : Signal<ShowDailyRewardPanelCommand> { }
}
