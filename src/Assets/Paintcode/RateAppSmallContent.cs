/*
 * Rate-app prompt. Rating opens the store page and records the rated status; any close stores when
 * the prompt may next appear.
 */
using System;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class RateAppSmallContent : BasePopupContent
	{
		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		[Inject]
		private GameDataModel gameDataModel;

		[Inject]
		private ServerModel serverModel;

		private string storeLink = "https://play.google.com/store/apps/details?id=com.zenrorel.brirotia";

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void Init()
		{
		}

		public void RateApp()
		{
			Application.OpenURL(storeLink);
			PlayerPrefs.SetInt("RATE_APP_STATUS", 1);
			hidePopupSignal.Fire(Popup.Small);
		}

		public override void OnDeactivated()
		{
			base.OnDeactivated();
			// The next time is the configured delay plus the current server UTC time, so 86400 and
			// 1000 store 87400.
			PlayerPrefs.SetInt("NEXT_RATE_APP_TIME", gameDataModel.GameConfigs.ShowRateAppRemainingTime + serverModel.UTCTime.Value);
		}
	}
}
