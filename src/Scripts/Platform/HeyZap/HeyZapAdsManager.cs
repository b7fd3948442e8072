/*
 * Implements the ad interface with the Heyzap SDK for rewarded videos: Initialize starts the SDK,
 * registers a global listener that turns incentivized results into a success flag, and fetches a
 * first ad. ShowRewardedVideoAds stores the caller's callback, which that listener invokes when
 * the ad finishes.
 */
using System;
using Zendenor;
using Heyzap;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class HeyZapAdsManager : IAdsManager, IInitializable
	{
		private const string HeyZapPublisherId = "YOUR_HEYZAP_PUBLISHER_ID";
		
		private Action<bool> callback;

		public void Initialize()
		{
			Init(HeyZapPublisherId, null);
		}

		public void Init(string appId, string secret)
		{
			HeyzapAds.Start(appId, HeyzapAds.FLAG_NO_OPTIONS);

			// Only the complete and incomplete states report a result; every other ad state is
			// ignored.
			HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
				if (adState.Equals("incentivized_result_complete")) {
					OnAdsCompleted(true);
				}
				if (adState.Equals("incentivized_result_incomplete")) {
					OnAdsCompleted(false);
				}
			};
			HZIncentivizedAd.SetDisplayListener( listener ); // global
			PreloadRewardedVideoAds();
		}

		private void OnAdsCompleted(bool success)
		{
			if (callback != null)
			{
				callback(success);
			}
		}

		public void ShowRewardedVideoAds(Action<bool> callback)
		{
			// Each call replaces the stored callback; if no ad is available nothing is shown and
			// the callback is not called.
			this.callback = callback;
			
			if (HZIncentivizedAd.IsAvailable())
			{
				HZIncentivizedAd.Show();
			}
		}

		public void PreloadRewardedVideoAds()
		{
			HZIncentivizedAd.Fetch();
		}

		public bool IsRewardedVideoAdsAvailable()
		{
			if (HZIncentivizedAd.IsAvailable())
			{
				return true;
			}

			// Starts a fetch when nothing is ready, so a later check can return true.
			HZIncentivizedAd.Fetch();
			return false;
		}
	}
}
