/*
 * Empty response implementing IServiceResponseVO; it carries no data.
 */
namespace BriroTia
{
    public class CheatServiceResponseVO : IServiceResponseVO
    {
    }
}
