/*
 * Which of two stats, health or attack value, a field refers to.
 */
namespace BriroTia
{
	public enum StatsOverrideField
	{
		Health,
		AttackValue
	}
}
