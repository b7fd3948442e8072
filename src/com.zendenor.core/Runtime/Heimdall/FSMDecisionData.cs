namespace Zendenor.Heimdall
{
	using System;
	using UnityEngine;

	/** A decision of a transition, asked each frame whether the transition is to be taken **/
	[Serializable]
	public abstract class FSMDecisionData : FSMElementData
	{
		/// <summary>
		/// Transitions with no decision are the ones OnEvent matches by event id.
		/// </summary>
		public abstract bool Decide(GameObject target);
	}
}
