/*
 * Zenject signal carrying the player hero whose info panel should open.
 */
namespace BriroTia
{
	using Zenject;
	
	public class ShowHeroInfoCommand : Signal<ShowHeroInfoCommand, UserHeroVO> { }
}
