/*
 * Shows rewarded video ads with a bool callback, and reports their availability.
 */
namespace Zendenor
{
	using System;

	public interface IAdsManager
	{
		void ShowRewardedVideoAds(Action<bool> callback);

		bool IsRewardedVideoAdsAvailable();
	}
}
