/*
 * A single popup kind, StartSeason, which is also the default 0.
 */
namespace BriroTia
{
    public enum PopupType
    {
        StartSeason
    }
}
