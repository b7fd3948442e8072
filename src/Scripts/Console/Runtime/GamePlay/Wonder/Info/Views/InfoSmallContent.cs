/*
 * Small popup that shows one message, set through SetText.
 */
using UnityEngine;

namespace BriroTia
{
	public class InfoSmallContent : BasePopupContent
	{
		public override Popup Type { get { return Popup.Small; } }
		public RagnaUIText label;

		public void SetText(string message)
		{
			label.text = message;
		}

		[Zenject.Inject]
		void Init() {}
	}
}
