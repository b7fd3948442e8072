namespace Zendenor.Heimdall
{
	using System;
	using UnityEngine;

	/** What actions and decisions share: the FSM running them and the hooks called when their state is entered and left **/
	[Serializable]
	public abstract class FSMElementData
	{
		public IFSM FSM { get; private set; }

		public virtual void OnEnterState(GameObject target)
		{
			FSM.Log(target.name + " : " + GetType().Name + " starts");
		}

		public virtual void OnExitState(GameObject target)
		{
			FSM.Log(target.name + " : " + GetType().Name + " ends");
		}

		/** Each FSM runs its own copy of the data, so that what an element keeps belongs to one item **/
		internal T CopyFor<T>(IFSM fsm) where T : FSMElementData
		{
			T copy = (T)MemberwiseClone();
			copy.FSM = fsm;
			return copy;
		}
	}
}
