namespace Zendenor
{
	/** A state written in code: entered and left by its FSM, whose transitions are given by the state's data **/
	public abstract class FSMState
	{
		protected FSMState(IFSM fsm)
		{
			FSM = fsm;
		}

		public IFSM FSM { get; private set; }

		public abstract void OnEnter();

		public abstract void OnExit();
	}
}
