namespace Zendenor
{
	using System;

	/** Receives the emissions of emitters: its amount moves by what they issue, between its minimum and maximum **/
	public interface IReceiverComponent : IItemComponent
	{
		event EventHandler<ReceiverComponentEventArgs> OnReceived;
		event EventHandler OnLimitReached;

		float Amount { get; set; }
		float MaximumAmount { get; set; }
		float MinimumAmount { get; set; }
		bool IsMinimumLimitReached { get; }

		void Receive(IEmitterComponent source, float multiplier = 1f);
	}
}
