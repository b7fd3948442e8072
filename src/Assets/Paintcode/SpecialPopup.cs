/*
 * Special-size popup container that only reports its type.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class SpecialPopup : BasePopup
	{
		public override Popup Type
		{
			get
			{
				return Popup.Special;
			}
		}
	}
}
