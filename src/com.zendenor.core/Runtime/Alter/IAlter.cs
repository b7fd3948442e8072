namespace Zendenor
{
	/** A change of one property of a component (on one channel, or on all if the channel is -1) **/
	public interface IAlter
	{
		AlterProperty Property { get; }
		int Channel { get; }
		int Priority { get; }
		float Apply(float value);
	}
}
