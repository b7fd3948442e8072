namespace Zendenor.Heimdall
{
	/** A line of an FSM's log: what it is about and what happened **/
	public class FSMLogEntry
	{
		public enum LogEntryType
		{
			State,
			Action,
			Custom
		}

		public LogEntryType Type { get; private set; }
		public string Message { get; private set; }

		public FSMLogEntry(LogEntryType type, string message)
		{
			Type = type;
			Message = message;
		}

		public override string ToString()
		{
			return "[FSM " + Type + "] " + Message;
		}
	}
}
