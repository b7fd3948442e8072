/*
 * Quest states in declaration order, from InProgress = 0 to Unlock = 3.
 */
namespace BriroTia
{
    public enum QuestStatus
    {
        InProgress,
        Completed,
        Claimed,
        Unlock
    }
}
