/*
 * Targets the currently selected hero: its defensive component becomes the AI's current target,
 * and the movement target is built from the hero's transform rather than a fixed position. The AI
 * is cached from the first object.
 */
namespace BriroTia
{
	using Zendenor;
	using Zendenor.GamePlay.Components.Detection;
	using Zendenor.Heimdall;
	using UnityEngine;
	using Zenject;

	public class SetCurrentTargetToSelectedHero : FSMActionData
	{
		private BriroTiaAI ai;

		override public void Act(GameObject target)
		{
			if (ai == null)
			{
				ai = target.GetComponent<BriroTiaAI>();
			}

			var selectedHero = BattleMediator.Instance.HeroesController.SelectedHero;

			ai.SetCurrentTarget(selectedHero.GetComponent<IDefensiveComponent>());
			 
			IMovementComponent movement = ai.GetComponent<IMovementComponent>();
			movement.Target = new MovementTarget(ai.CurrentTarget.gameObject.transform);
		}
	}
}
