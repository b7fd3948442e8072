/*
 * Empty request type with no fields; only the interface marks it.
 */
namespace BriroTia
{
    public class CollectTombstonesRequestVO : IServiceRequestVO
    {
    }
}
