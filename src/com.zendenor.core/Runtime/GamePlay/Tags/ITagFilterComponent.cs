namespace Zendenor
{
	/** A component of an item that only deals with items whose tags pass its filter **/
	public interface ITagFilterComponent
	{
		TagFilter TagFilter { get; }
	}
}
