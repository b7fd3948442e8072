/*
 * Empty response type; it holds nothing besides implementing IServiceResponseVO.
 */
namespace BriroTia
{
    public class CollectTombstonesResponseVO : IServiceResponseVO
    {
    }
}
