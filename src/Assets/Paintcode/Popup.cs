/*
 * Popup kinds, reported as Type by popups and contents.
 */
namespace BriroTia
{
	public enum Popup
	{
		None,
		Small,
		Panel,
		Fullscreen,
		Special
	}
}
