namespace Zendenor.Heimdall
{
	using UnityEngine;

	/** The FSM of an item, run from its FSM data; the data can be restarted or replaced **/
	public class FSMMonoController : MonoFSM
	{
		[SerializeField]
		private FSMData fsmData;

		public FSMData FsmData
		{
			get { return fsmData; }
		}

		private void Start()
		{
			if (fsmData != null && !IsRunning)
			{
				ResetFSM();
			}
		}

		public void ResetFSM()
		{
			Load(fsmData);
		}

		public void ResetWithNewInitialData(FSMData data)
		{
			fsmData = data;
			Load(data);
		}
	}
}
