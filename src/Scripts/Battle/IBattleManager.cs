/*
 * Battle manager interface that declares no members.
 */
namespace BriroTia
{
    public interface IBattleManager
    {
    }
}
