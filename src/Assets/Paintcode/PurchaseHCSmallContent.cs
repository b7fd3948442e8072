/*
 * Small popup that shows a premium amount and, on click, opens the shop and hides the popups.
 */
using System;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class PurchaseHCSmallContent : BasePopupContent
	{
		[SerializeField]
		private RagnaUIText label;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		[Inject]
		private UISignal.ShowShopSignal showShopSignalTrigger;

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void Init(ResourcesVO vo)
		{
			// Only the Premium amount of the given resources is shown.
			label.text = string.Format("RC_GENERAL_PANEL_157".ToLocalizedString(), vo.Get(ResourceType.Premium));
		}

		public void OnClick()
		{
			showShopSignalTrigger.Fire(true);
			hidePopupSignal.Fire(Popup.None);
		}
	}
}
