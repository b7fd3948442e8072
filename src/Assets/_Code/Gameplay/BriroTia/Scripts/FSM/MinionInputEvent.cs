/*
 * Input events for a minion's state machine, with the explicit values 20 and 21.
 */
namespace BriroTia
{
    public enum MinionInputEvent
    {
        Stop = 20,
        StartPatrolling = 21
    }
}
