/*
 * Season-start popup whose label shows the time left in the season, refreshed every frame; the
 * click only hides the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class StartSeasonSmallContent : BasePopupContent
	{
		[SerializeField]
		private Text label;

		[Inject]
		private ServerModel serverModel;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		private void Update()
		{
			string format = "RC_GENERAL_PANEL_067".ToLocalizedString();
			label.text = string.Format(format, serverModel.SeasonRemainingTime.Value.ToTimeString(false));
		}

		public void OnClick()
		{
			hidePopupSignal.Fire(Popup.Small);
		}
	}
}
