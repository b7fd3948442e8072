/*
 * Empty marker interface implemented by response types such as EndBattleResponseVO.
 */
namespace BriroTia
{
    public interface IServiceResponseVO
    {
    }
}
