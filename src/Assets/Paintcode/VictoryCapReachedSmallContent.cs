/*
 * Popup that stores a callback in Init and runs it on OK, if one was given.
 */
using System;
using Zenject;

namespace BriroTia
{
	public class VictoryCapReachedSmallContent : BasePopupContent
	{
		private Action positiveAction;

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void Init(Action positiveAction)
		{
			this.positiveAction = positiveAction;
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
