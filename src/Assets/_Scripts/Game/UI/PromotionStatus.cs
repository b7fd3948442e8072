/*
 * Whether something keeps its rank, is promoted or is demoted.
 */
namespace BriroTia
{
	public enum PromotionStatus
	{
		Keep,
		Promote,
		Demote
	}
}
