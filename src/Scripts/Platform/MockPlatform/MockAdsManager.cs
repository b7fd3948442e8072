/*
 * Stands in for the ad and notification services without any SDK: the ad mock blocks the screen,
 * reports success after five seconds and unblocks, and the notification mock only logs its calls.
 */
using System;
using Zendenor;
using UniRx;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class MockAdsManager : IAdsManager, IInitializable
	{
		[Inject]
		private UISignal.BlockScreenSignal blockScreenSignal;

		private Action<bool> callback;
		private bool isAdsAvailable;
		
		private IDisposable disposable;
		
		public void Initialize()
		{
			Init(string.Empty, string.Empty);
		}
		
		public void Init(string appId, string secret)
		{
			
		}

		public void ShowRewardedVideoAds(Action<bool> callback)
		{
			this.callback = callback;
			isAdsAvailable = false;
			
			blockScreenSignal.Fire(true);
			
			// The timer subscription is kept so OnAdsCompleted can dispose it after its single
			// firing.
			disposable = Observable.Timer(TimeSpan.FromSeconds(5)).Subscribe(_ => OnAdsCompleted());
		}

		private void OnAdsCompleted()
		{
			disposable.Dispose();
			
			isAdsAvailable = true;
			// The success result is sent before the screen is unblocked.
			if (callback != null)
				callback(true);
			
			blockScreenSignal.Fire(false);
		}

		public void PreloadRewardedVideoAds()
		{
			isAdsAvailable = true;
		}

		public bool IsRewardedVideoAdsAvailable()
		{
			// Each call flips the flag, so consecutive checks alternate between true and false.
			if (isAdsAvailable)
			{
				isAdsAvailable = false;
				return true;
			}
			
			isAdsAvailable = true;
			return false;
		}
	}
}


namespace BriroTia
{
	public class MockNotificationManager : INotificationManager
	{
		public void ScheduleNotification(string title, string message, int delay)
		{
			Debug.Log(message + " " + delay);
		}

		public void CancelAllNotifications()
		{
			Debug.Log("MockNotificationManager.CancelAllNotifications");
		}

		public void RegisterForNotifications()
		{
			Debug.Log("MockNotificationManager.RegisterForNotifications");
		}
	}
}
