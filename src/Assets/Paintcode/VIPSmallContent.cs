/*
 * VIP info popup. Init shows the given cost in a localized text; three buttons open the support,
 * privacy and terms pages.
 */
using System;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class VIPSmallContent : BasePopupContent
	{
		[SerializeField]
		private RagnaUIText infosLabel;

		[Inject]
		private Zendenor.IProductShopManager productShopManager;

		private string privacyLink = "https://zenrorel.example/privacy-policy/";

		private string supportLink = "https://zenrorel.example/support/";

		private string termsLink = "https://zenrorel.example/terms-of-service/";

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void Init(string cost)
		{
			base.OnActivated();
			infosLabel.text = string.Format("RC_GENERAL_PANEL_357".ToLocalizedString(), cost);
		}

		public void OnHelpClick()
		{
			Application.OpenURL(supportLink);
		}

		public void OnPrivacyClick()
		{
			Application.OpenURL(privacyLink);
		}

		public void OnTermsClick()
		{
			Application.OpenURL(termsLink);
		}
	}
}
