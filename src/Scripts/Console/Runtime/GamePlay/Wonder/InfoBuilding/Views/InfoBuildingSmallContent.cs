/*
 * Small popup content whose injected Init writes a debug log line; description is exposed as a
 * public field.
 */
using UnityEngine;
using Zenject;
using UnityEngine.UI;

namespace BriroTia
{
	public class InfoBuildingSmallContent : BasePopupContent
	{
		public Text description;

		public void SetText(string message) {
		}

		[Inject]
		void Init() {
			Debug.Log("InfoPopupContent Init");
		}

		public override Popup Type { get { return Popup.Small; } }
	}
}
