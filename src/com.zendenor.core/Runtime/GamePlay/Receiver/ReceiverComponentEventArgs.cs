namespace Zendenor
{
	using System;

	/** A received emission: its emitter and the change it made to the amount **/
	public class ReceiverComponentEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are set once in the constructor, so handlers can only read them.
		/// </summary>
		public IEmitterComponent Emitter { get; private set; }
		public float IssuedAmount { get; private set; }

		public ReceiverComponentEventArgs(IEmitterComponent emitter, float issuedAmount)
		{
			Emitter = emitter;
			IssuedAmount = issuedAmount;
		}
	}
}
