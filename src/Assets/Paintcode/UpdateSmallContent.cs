/*
 * Popup whose update button opens the store page.
 */
using System;
using UnityEngine;

namespace BriroTia
{
	public class UpdateSmallContent : BasePopupContent
	{
		private string storeLink = "https://play.google.com/store/apps/details?id=com.zenrorel.brirotia";

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void OnUpdateClick()
		{
			Application.OpenURL(storeLink);
		}
	}
}
