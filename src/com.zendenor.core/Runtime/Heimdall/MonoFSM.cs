/*
 * Runs an FSM graph loaded from data. Load leaves the old state and the any-state decisions,
 * rebuilds runtime states and its own copies of the any-state transitions, clears the variables,
 * then enters the initial state. Update and SendEvent both pass the target name they choose to
 * ChangeState, which leaves the current state before entering the next. The states dictionary, the
 * any-state list and currentState are shared by all of these calls.
 */
namespace Zendenor
{
	using System.Collections.Generic;
	using UnityEngine;
	using Zendenor.Heimdall;

	/**
	 * An FSM on an item: each frame its current state acts, then the first transition met (of the state, then of any state)
	 * switches to its target state; a sent event switches at once. It keeps the variables its actions store.
	 */
	public class MonoFSM : MonoBehaviour, IFSM
	{
		[SerializeField]
		private bool logEnabled;

		private readonly Dictionary<string, FSMRuntimeState> states = new Dictionary<string, FSMRuntimeState>();
		private readonly Dictionary<string, object> variables = new Dictionary<string, object>();
		/// <summary>
		/// Holds copies made by CopyFor in Load, so the decisions entered and left here belong to
		/// this FSM, not to the shared FSMData.
		/// </summary>
		private List<FSMTransitionData> anyStateTransitions = new List<FSMTransitionData>();
		private FSMRuntimeState currentState;

		protected bool IsRunning
		{
			get { return currentState != null; }
		}

		/** Runs a fresh copy of the graph from its initial state **/
		protected void Load(FSMData data)
		{
			if (currentState != null)
			{
				currentState.Exit(gameObject);
				currentState = null;
			}
			// Leaves the previous graph's any-state decisions before the list is replaced; on the
			// first Load the list is empty.
			foreach (FSMTransitionData transition in anyStateTransitions)
			{
				if (transition.decision != null)
				{
					transition.decision.OnExitState(gameObject);
				}
			}
			states.Clear();
			variables.Clear();
			foreach (FSMStateData state in data.states)
			{
				states[state.name] = new FSMRuntimeState(this, state);
			}
			anyStateTransitions = data.anyStateTransitions.ConvertAll(t => t.CopyFor(this));
			foreach (FSMTransitionData transition in anyStateTransitions)
			{
				if (transition.decision != null)
				{
					transition.decision.OnEnterState(gameObject);
				}
			}
			ChangeState(data.initialState);
		}

		public T GetVariable<T>(string variableId)
		{
			object value;
			// A missing id and a value of another type both give default(T): a stored int read as
			// float gives 0, because `is` on a boxed int only matches int.
			return variables.TryGetValue(variableId, out value) && value is T ? (T)value : default(T);
		}

		public void StoreVariable(string variableId, object value)
		{
			variables[variableId] = value;
		}

		public void SendEvent(uint eventId)
		{
			if (currentState == null)
			{
				return;
			}
			string next = currentState.OnEvent(eventId);
			if (next == null)
			{
				// Any-state transitions answer an event only if they have no decision; the first
				// one with a matching eventId wins.
				FSMTransitionData transition = anyStateTransitions.Find(t => t.decision == null && t.eventId == eventId);
				next = transition != null ? transition.targetState : null;
			}
			if (next != null)
			{
				ChangeState(next);
			}
		}

		public void Log(string message, FSMLogEntry.LogEntryType type = FSMLogEntry.LogEntryType.Action)
		{
			if (logEnabled)
			{
				Debug.Log(new FSMLogEntry(type, message).ToString());
			}
		}

		private void Update()
		{
			if (currentState == null)
			{
				return;
			}
			// Keeps the state that acted, so if its actions sent an event that changed state, this
			// frame's decisions are skipped.
			FSMRuntimeState state = currentState;
			state.Update(gameObject);
			if (state != currentState)
			{
				return;
			}
			string next = state.Decide(gameObject);
			for (int i = 0; next == null && i < anyStateTransitions.Count; i++)
			{
				next = anyStateTransitions[i].Take(gameObject);
				// An any-state transition to the state already running is ignored, so the state is
				// not left and re-entered every frame, and the loop tries the next transition.
				if (next == state.Name)
				{
					next = null;
				}
			}
			if (next != null)
			{
				ChangeState(next);
			}
		}

		private void ChangeState(string stateName)
		{
			FSMRuntimeState next;
			// An unknown or null name logs an error and keeps the current state; right after Load,
			// which has already left the old state, the FSM then stays stopped with IsRunning
			// false.
			if (stateName == null || !states.TryGetValue(stateName, out next))
			{
				Debug.LogError(name + " : the FSM has no state " + stateName);
				return;
			}
			if (currentState != null)
			{
				currentState.Exit(gameObject);
			}
			currentState = next;
			Log(name + " enters " + stateName, FSMLogEntry.LogEntryType.State);
			next.Enter(gameObject);
		}
	}
}
