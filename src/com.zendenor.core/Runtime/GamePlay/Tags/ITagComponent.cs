namespace Zendenor
{
	/** A component of an item that carries the item's tags **/
	public interface ITagComponent
	{
		TagList TagList { get; }
	}
}
