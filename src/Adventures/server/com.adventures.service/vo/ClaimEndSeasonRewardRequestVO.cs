/*
 * Empty request type; it carries no fields beyond implementing IServiceRequestVO.
 */
namespace BriroTia
{
    public class ClaimEndSeasonRewardRequestVO : IServiceRequestVO
    {
    }
}
