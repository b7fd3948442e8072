/*
 * Holds the amount label and resource icon of one looted-resource entry, which
 * BattleReportListItem fills and reparents.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace BriroTia
{
	public class BattleReportRewardItem : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI price;

		[SerializeField]
		private Image icon;

		public TextMeshProUGUI Price
		{
			get
			{
				return price;
			}
		}

		public Image Icon
		{
			get
			{
				return icon;
			}
		}
	}
}
