/*
 * Parameterless Zenject signal that starts the end-of-season sequence handler below.
 */
namespace BriroTia
{
	using Zenject;

	public class PlayEndSeasonSequenceCommand : Signal<PlayEndSeasonSequenceCommand> {}
}
