/*
 * Makes the offensive component emit at whatever target it already holds without choosing one; an
 * object without an offensive component is skipped.
 */
namespace BriroTia
{
	using Zendenor;
	using Zendenor.GamePlay.Components.Detection;
	using Zendenor.Heimdall;
	using UnityEngine;

	public class StartAttackWithoutTarget : FSMActionData
	{

		public override void Act(GameObject target)
		{
			IOffensiveComponent offensiveComponent = target.GetComponent<IOffensiveComponent>();
			if (offensiveComponent != null)
			{
				offensiveComponent.Emit();
			}
		}
	}
}
