/*
 * Warning popup with two callbacks. Init arms the negative callback, OK disarms it and runs the
 * positive one, and closing any other way runs the negative one; both paths mark the popup as
 * shown.
 */
using System;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class NoCrateRewardWarningSmallContent : BasePopupContent
	{
		[Inject]
		private PlayerModel playerModel;

		private Action positiveAction;

		private Action negativeAction;

		private bool triggerNegativeAction;

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void Init(Action positiveAction, Action negativeAction)
		{
			this.positiveAction = positiveAction;
			this.negativeAction = negativeAction;
			triggerNegativeAction = true;
		}

		public void OkClicked()
		{
			triggerNegativeAction = false;
			positiveAction();
			playerModel.NoCrateRewardFullPopupShown = true;
		}

		public override void OnDeactivated()
		{
			base.OnDeactivated();
			// Still set only if OK was never clicked since Init.
			if (triggerNegativeAction)
			{
				negativeAction();
			}
			positiveAction = null;
			negativeAction = null;
			playerModel.NoCrateRewardFullPopupShown = true;
		}
	}
}
