/*
 * Wraps a UserActionsCountersVO as a message; the wrapped reference cannot be replaced, though the
 * VO's own counters stay settable.
 */
using UnityEngine;

namespace BriroTia
{
	public class UserActionsCountersChangedMessage
	{
		private readonly UserActionsCountersVO message;

		public UserActionsCountersChangedMessage(UserActionsCountersVO message)
		{
			this.message = message;
		}

		public UserActionsCountersVO Message 
		{ 
			get { return message; } 
		}
	}
}
