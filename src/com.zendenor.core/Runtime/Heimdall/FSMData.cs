namespace Zendenor.Heimdall
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/** The graph of an FSM: its states, the state it starts in, and the transitions taken from any state **/
	public class FSMData : ScriptableObject
	{
		public List<FSMStateData> states = new List<FSMStateData>();
		public string initialState;
		public List<FSMTransitionData> anyStateTransitions = new List<FSMTransitionData>();
	}

	/** A state: the actions done when entered, each frame and when left, its transitions, and the type of its FSMState if it is written in code **/
	[Serializable]
	public class FSMStateData
	{
		public string name;
		public string customState;
		public List<FSMActionData> onEnterActions = new List<FSMActionData>();
		public List<FSMActionData> actions = new List<FSMActionData>();
		public List<FSMActionData> onExitActions = new List<FSMActionData>();
		public List<FSMTransitionData> transitions = new List<FSMTransitionData>();
	}

	/** A transition to the target state, taken when its decision gives trueState, or, without a decision, when the event is sent **/
	[Serializable]
	public class FSMTransitionData
	{
		public FSMDecisionData decision;
		public bool trueState = true;
		public uint eventId;
		public string targetState;

		internal FSMTransitionData CopyFor(IFSM fsm)
		{
			FSMTransitionData copy = (FSMTransitionData)MemberwiseClone();
			copy.decision = decision != null ? decision.CopyFor<FSMDecisionData>(fsm) : null;
			return copy;
		}

		internal string Take(GameObject target)
		{
			return decision != null && decision.Decide(target) == trueState ? targetState : null;
		}
	}
}
