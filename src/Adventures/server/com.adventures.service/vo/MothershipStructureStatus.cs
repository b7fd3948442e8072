/*
 * Structure state: Idle is 0, which is the default, and Upgrading is 1.
 */
namespace BriroTia
{
    public enum MothershipStructureStatus
    {
        Idle,
        Upgrading
    }
}
