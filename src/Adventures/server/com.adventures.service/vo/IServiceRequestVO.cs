/*
 * Empty marker interface implemented by request types such as FindBattleRequestVO.
 */
namespace BriroTia
{
    public interface IServiceRequestVO
    {
    }
}
