/*
 * Small popup showing a maintenance message. Retry fires the authenticate command again and then
 * hides the popup.
 */
using System;
using UnityEngine;
using Zenject;
using UnityEngine.UI;
using UniRx;

namespace BriroTia
{
	public class MaintenanceSmallContent : BasePopupContent
	{
		public override Popup Type { get { return Popup.Small; } }

		[Inject]
		AuthenticateCommand authCommand;
		[Inject]
		UISignal.HidePopupSignal hidePopupSignal;

		public RagnaUIText label;


		public void SetText(string message)
		{
			label.text = message;
		}

		[Inject]
		void Init() {}

        public void Retry()
        {
			authCommand.Fire();
			hidePopupSignal.Fire(Popup.Small);
        }
    }
}
