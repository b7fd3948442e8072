/*
 * Empty response type for the mark-hero-as-seen service; it carries no data.
 */
namespace BriroTia
{
    public class MarkHeroAsSeenServiceResponseVO : IServiceResponseVO
    {
        public MarkHeroAsSeenServiceResponseVO()
        {
        }
    }
}
