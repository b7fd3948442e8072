namespace Zendenor
{
	/** A component that alters its target for a while until it stops **/
	public interface IAlterComponent : IItemComponent
	{
		void Stop();
	}
}
