/*
 * Two camera setups, named after the Home and Colony tabs.
 */
namespace BriroTia
{
	public enum TabCamera
	{
		Home,
		Colony
	}
}
