/*
 * Small-size popup container that only reports its type.
 */
using UnityEngine;

namespace BriroTia
{
	public class SmallPopup : BasePopup
	{
		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}
	}
}
