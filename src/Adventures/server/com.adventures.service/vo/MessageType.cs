/*
 * Message tone; StartPvP passes Negative with its blocked-battle alert.
 */
namespace BriroTia
{
    public enum MessageType
    {
        Positive,
        Negative
    }
}
