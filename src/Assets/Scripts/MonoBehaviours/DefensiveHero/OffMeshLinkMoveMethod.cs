/*
 * Move styles read by AgentLinkMover: instant, straight line, or arc.
 */
namespace BriroTia
{
    public enum OffMeshLinkMoveMethod
    {
        Teleport,
        NormalSpeed,
        Parabola
    }
}
