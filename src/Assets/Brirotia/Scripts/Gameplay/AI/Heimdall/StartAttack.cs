/*
 * Attacks in the detector range chosen by rangeId. If the AI's current target is in range, it is
 * kept. Otherwise the nearest in straight-line distance is taken and becomes the current target,
 * and the offensive component emits. With nothing in range nothing changes.
 */
namespace BriroTia
{
	using Zendenor;
	using Zendenor.GamePlay.Components.Detection;
	using Zendenor.Heimdall;
	using System.Collections.Generic;
	using UnityEngine;

	public class StartAttack : FSMActionData
	{
		[SerializeField]
		private int rangeId;

		private BriroTiaAI ai;

		public override void Act(GameObject target)
		{
			IDetectorComponent detectorComponent = target.GetComponent<IDetectorComponent>();

			IList<IDetectableComponent> inRange = detectorComponent.InRange(rangeId);

			if (inRange.Count > 0)
			{
				IOffensiveComponent offensiveComponent = target.GetComponent<IOffensiveComponent>();

				if (ai == null)
				{
					ai = target.GetComponent<BriroTiaAI>();
				}

				// Cleared first so that a target from an earlier call is not reused after the
				// current target has left range.
				offensiveComponent.Target = null;
				foreach (IDetectableComponent target_ in inRange)
				{
					if (ai.CurrentTarget != null)
					{
						if (target_.gameObject == ai.CurrentTarget.gameObject)
						{
							offensiveComponent.Target = target_.gameObject.GetComponent<IReceiverComponent>();
							break;
						}
					}
				}

				if (offensiveComponent.Target == null)
				{
					var nearestDistance = float.MaxValue;
					var nearestComponent = inRange[0];
					var position = target.transform.position;
					foreach (IDetectableComponent i in inRange)
					{
						var distance = Vector3.Distance(i.gameObject.transform.position, position);
						if (distance < nearestDistance)
						{
							nearestDistance = distance;
							nearestComponent = i;
						}
					}

					offensiveComponent.Target = nearestComponent.gameObject.GetComponent<IReceiverComponent>();
					ai.SetCurrentTarget(offensiveComponent.Target.gameObject.GetComponent<IDefensiveComponent>());
				}
			
				offensiveComponent.Emit();
			}
		}
	}
}
