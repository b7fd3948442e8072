namespace Zendenor
{
	using System;

	public interface IAdsManager
	{
		void Init(string appId, string secret);

		void ShowRewardedVideoAds(Action<bool> callback);

		void PreloadRewardedVideoAds();

		bool IsRewardedVideoAdsAvailable();
	}
}
