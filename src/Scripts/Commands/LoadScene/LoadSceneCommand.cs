/*
 * Zenject signal carrying the name of the scene to load behind the transition.
 */
namespace BriroTia
{
	using Zenject;

	public class LoadSceneCommand : Signal<LoadSceneCommand, string>{	}
}
