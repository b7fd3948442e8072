/*
 * State machine events for being killed, being stunned and a stun ending.
 */
namespace BriroTia
{
    public enum SharedFSMEvents
    {
        OnKilled = 1,
        OnStunned = 2,
        OnStunEnded = 3
    }
}
