namespace Zendenor.Heimdall
{
	using System;
	using UnityEngine;

	/** An action of a state, done on the FSM's item when the state is entered, each frame in it, or when it is left **/
	[Serializable]
	public abstract class FSMActionData : FSMElementData
	{
		/// <summary>
		/// FSMRuntimeState calls this with the target given to its Enter, Update or Exit.
		/// </summary>
		public abstract void Act(GameObject target);
	}
}
