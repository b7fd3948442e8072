namespace Zendenor
{
	/** A log output **/
	public interface ILogger
	{
	}
}
