/*
 * Empty request type for the game data load service; it carries no parameters.
 */
namespace BriroTia
{
    public class LoadGameDataServiceRequestVO : IServiceRequestVO
    {
        public LoadGameDataServiceRequestVO()
        {
        }
    }
}
