/*
 * Runs one state for one FSM from its FSMStateData, with per-FSM copies of every action and
 * transition, so what an element keeps belongs to that FSM alone. Enter gives each transition's
 * decision and each action in all three lists its OnEnterState hook, calls the custom state's
 * OnEnter, then runs the enter actions once. Update runs the per-frame actions. Exit runs the exit
 * actions, calls OnExit, then gives the same decisions and actions their OnExitState hooks. Decide
 * and OnEvent only name a target state, or null, and leave the switch to the caller.
 */
namespace Zendenor.Heimdall
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/** A state as one FSM runs it, with its own copies of the state's actions and decisions **/
	internal class FSMRuntimeState
	{
		private readonly FSMState customState;
		private readonly List<FSMActionData> onEnterActions;
		private readonly List<FSMActionData> actions;
		private readonly List<FSMActionData> onExitActions;
		private readonly List<FSMTransitionData> transitions;

		public FSMRuntimeState(IFSM fsm, FSMStateData data)
		{
			Name = data.name;
			if (!string.IsNullOrEmpty(data.customState))
			{
				// Type.GetType with true throws when the name does not resolve, and the type needs
				// a constructor taking the IFSM, so a bad customState makes this constructor
				// throw.
				customState = (FSMState)Activator.CreateInstance(Type.GetType(data.customState, true), fsm);
			}
			onEnterActions = data.onEnterActions.ConvertAll(a => a.CopyFor<FSMActionData>(fsm));
			actions = data.actions.ConvertAll(a => a.CopyFor<FSMActionData>(fsm));
			onExitActions = data.onExitActions.ConvertAll(a => a.CopyFor<FSMActionData>(fsm));
			transitions = data.transitions.ConvertAll(t => t.CopyFor(fsm));
		}

		public string Name { get; private set; }

		public void Enter(GameObject target)
		{
			foreach (FSMTransitionData transition in transitions)
			{
				if (transition.decision != null)
				{
					transition.decision.OnEnterState(target);
				}
			}
			EnterActions(onEnterActions, target);
			EnterActions(actions, target);
			EnterActions(onExitActions, target);
			if (customState != null)
			{
				customState.OnEnter();
			}
			Act(onEnterActions, target);
		}

		public void Update(GameObject target)
		{
			Act(actions, target);
		}

		/** The target state of the first transition whose decision is met, or null **/
		public string Decide(GameObject target)
		{
			foreach (FSMTransitionData transition in transitions)
			{
				string next = transition.Take(target);
				if (next != null)
				{
					return next;
				}
			}
			return null;
		}

		public string OnEvent(uint eventId)
		{
			// Only transitions without a decision answer events, and Find returns the first match
			// in list order, so a later transition with the same eventId is never taken.
			FSMTransitionData transition = transitions.Find(t => t.decision == null && t.eventId == eventId);
			return transition != null ? transition.targetState : null;
		}

		public void Exit(GameObject target)
		{
			Act(onExitActions, target);
			if (customState != null)
			{
				customState.OnExit();
			}
			foreach (FSMTransitionData transition in transitions)
			{
				if (transition.decision != null)
				{
					transition.decision.OnExitState(target);
				}
			}
			ExitActions(onEnterActions, target);
			ExitActions(actions, target);
			ExitActions(onExitActions, target);
		}

		private static void EnterActions(List<FSMActionData> list, GameObject target)
		{
			foreach (FSMActionData action in list)
			{
				action.OnEnterState(target);
			}
		}

		private static void ExitActions(List<FSMActionData> list, GameObject target)
		{
			foreach (FSMActionData action in list)
			{
				action.OnExitState(target);
			}
		}

		private static void Act(List<FSMActionData> list, GameObject target)
		{
			foreach (FSMActionData action in list)
			{
				action.Act(target);
			}
		}
	}
}
