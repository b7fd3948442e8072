/*
 * Converts a T to an IDataObject and back again.
 */
namespace Zendenor
{
	public interface IDataSerializer<T>
	{
		T FromIDataObject(IDataObject data);

		IDataObject ToIDataObject(T data);
	}
}
