namespace Zendenor
{
	using Zendenor.Heimdall;

	/** A finite state machine as its states, actions and decisions see it: its variables, its events and its log **/
	public interface IFSM
	{
		T GetVariable<T>(string variableId);
		void StoreVariable(string variableId, object value);
		void SendEvent(uint eventId);
		void Log(string message, FSMLogEntry.LogEntryType type = FSMLogEntry.LogEntryType.Action);
	}
}
