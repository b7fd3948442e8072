/*
 * Shield warning that shows the remaining shield time and runs the stored callback on OK, if one
 * was given.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class ShieldWarningSmallContent : BasePopupContent
	{
		private Action positiveAction;

		[SerializeField]
		private RagnaUIText descriptionText;

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void Init(Action positiveAction, int shieldTimeRemaining)
		{
			this.positiveAction = positiveAction;
			// The remaining time is formatted as a time string inside the localized text.
			descriptionText.text = string.Format("RC_GENERAL_PANEL_179".ToLocalizedString(), shieldTimeRemaining.ToTimeString(false));
		}

		public void OnOkClick()
		{
			if (positiveAction != null)
			{
				positiveAction();
			}
		}
	}
}
