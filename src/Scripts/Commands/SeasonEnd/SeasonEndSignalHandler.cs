/*
 * Handles the end of a season. When playSequence is true it fires the end-of-season sequence
 * command; otherwise it shows the season end popup with false.
 */
namespace BriroTia
{
	using Zenject;

	public class SeasonEndSignalHandler
	{
		[Inject] private PlayEndSeasonSequenceCommand playEndSeasonSequenceCommand;
		[Inject] private ShowSeasonEndPopupCommand showSeasonEndPopupCommand;

		public void Execute(Ref<bool> playSequence)
		{
			if (playSequence)
				playEndSeasonSequenceCommand.Fire();
			else
				showSeasonEndPopupCommand.Fire(false);
		}
	}
}
