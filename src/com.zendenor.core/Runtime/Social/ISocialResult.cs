namespace Zendenor
{
	public interface ISocialResult
	{
		bool Success { get; }

		object Data { get; }

		int ResultCode { get; }

		string Error { get; }
	}
}
