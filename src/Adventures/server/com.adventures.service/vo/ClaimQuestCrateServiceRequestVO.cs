/*
 * Empty request type; all it carries is its IServiceRequestVO implementation.
 */
namespace BriroTia
{
    public class ClaimQuestCrateServiceRequestVO : IServiceRequestVO
    {
    }
}
