/*
 * Empty request type; implementing IServiceRequestVO is its only content.
 */
namespace BriroTia
{
    public class ClaimDailyRewardRequestVO : IServiceRequestVO
    {
    }
}
