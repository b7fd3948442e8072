namespace Zendenor
{
	using System;
	using System.Collections.Generic;

	/** Emits the amounts of its channels to its target receiver, once or every Rate seconds (Auto), each emission applied Delay seconds after it starts **/
	public interface IEmitterComponent : IItemComponent, ITagFilterComponent
	{
		event EventHandler OnEmitterStarted;
		event EventHandler OnEmitterStopped;
		event EventHandler OnEmissionStarted;
		event EventHandler OnEmission;
		event EventHandler<OnEmissionReceivedEventArgs> OnEmissionReceived;
		event EventHandler OnEmissionCancelled;
		event EventHandler OnEmissionEnded;
		event EventHandler OnEmissionRateChanged;

		IReceiverComponent Target { get; set; }
		IList<int> Channels { get; }
		float Rate { get; set; }
		float Delay { get; set; }
		bool Auto { get; set; }
		bool IsPlaying { get; }

		float GetAmount(int channel);
		void SetAmount(int channel, float amount);
		void Emit();
		void Stop();
		void AddAlter(IAlter alter);
		void RemoveAlter(IAlter alter);
		void RemoveAllAlters(AlterProperty property, int channel);
	}
}
