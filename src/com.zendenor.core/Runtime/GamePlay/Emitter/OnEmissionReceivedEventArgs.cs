namespace Zendenor
{
	using System;
	using System.Collections.Generic;

	/** An emission that reached its receivers: the emitter, the receiver it aimed at and all those it reached **/
	public class OnEmissionReceivedEventArgs : EventArgs
	{
		public IEmitterComponent Emitter { get; private set; }
		public IReceiverComponent MainReceiver { get; private set; }
		public IList<IReceiverComponent> Receivers { get; private set; }

		public OnEmissionReceivedEventArgs(IEmitterComponent emitter, IReceiverComponent mainReceiver, IList<IReceiverComponent> receivers)
		{
			Emitter = emitter;
			MainReceiver = mainReceiver;
			Receivers = receivers;
		}
	}
}
