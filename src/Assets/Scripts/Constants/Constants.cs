/*
 * Holds one shared integer constant, -1, used as a slot index marker.
 */
namespace BriroTia
{
	public static class Constants
	{
		public const int FREE_SLOT_INDEX = -1;
	}
}
