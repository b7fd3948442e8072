/*
 * Lists the ways a battle can end: victory, death, time out or retreat.
 */
namespace BriroTia
{
    public enum EndGameType
    {
        Victory,
        Death,
        TimeOut,
        Retreat
    }
}
