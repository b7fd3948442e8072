using Zenject;

namespace BriroTia
{
	/// <summary>
	/// Parameterless signal; ShowLastWeekLeaderboardPanelCommandHandler reacts to it.
	/// </summary>
	public class ShowLastWeekLeaderboardPanelCommand : Signal<ShowLastWeekLeaderboardPanelCommand>
	{
	}
}
