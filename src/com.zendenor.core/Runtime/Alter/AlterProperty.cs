/*
 * Names the item values an alter can change, such as damage or speed.
 */
namespace Zendenor
{
	public enum AlterProperty
	{
		NoProperty,
		Custom,
		Channels,
		Damage,
		AttackRate,
		Delay,
		SkillCooldown,
		AOEMultiplier,
		MaximumAmount,
		MovementSpeed,
		Range
	}
}
