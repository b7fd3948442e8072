/*
 * Empty response type carrying no data beyond IServiceResponseVO.
 */
namespace BriroTia
{
    public class ClaimQuestRewardServiceResponseVO : IServiceResponseVO
    {
    }
}
