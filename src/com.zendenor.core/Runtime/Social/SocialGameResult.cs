/*
 * Immutable social result: success flag, optional payload, and a result code and error that
 * default to -1 and empty when omitted.
 */
namespace Zendenor
{
	public class SocialGameResult : ISocialResult
	{
		public SocialGameResult(bool success, object data, int resultCode = -1, string error = "")
		{
			this.Success = success;
			this.Data = data;
			this.ResultCode = resultCode;
			this.Error = error;
		}

		public bool Success { get; private set; }

		public object Data { get; private set; }

		public int ResultCode { get; private set; }

		public string Error { get; private set; }
	}
}
