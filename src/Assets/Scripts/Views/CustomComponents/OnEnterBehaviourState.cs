/*
 * An Animator state behaviour that reports entering and leaving its state by calling the assigned
 * callbacks with its Name. A callback that is not set is skipped. Both the Name and the callbacks
 * are assigned from outside this class.
 */
using System;
using UnityEngine;

namespace BriroTia
{
	public class OnEnterBehaviourState : StateMachineBehaviour
	{
		public string Name;

		public Action<string> OnStateEnterAction;
		public Action<string> OnStateExitAction;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (OnStateEnterAction != null)
			{
				OnStateEnterAction(Name);
			}
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (OnStateExitAction != null)
			{
				OnStateExitAction(Name);
			}
		}
	}
}
