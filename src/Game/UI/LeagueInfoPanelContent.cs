/*
 * Shows a league's details and its crate rewards, with a tooltip for each crate. Eight crate items
 * are created once at injection and reused. Init fills the header from a LeagueVO, while the crate
 * list, map size and wall count come later from the league details signal. Clicking a crate calls
 * ShowToolTip with that item's id, which sets the tooltip's horizontal offset and height. OnClose
 * detaches and hides the items, and OnDestroy removes the click and signal handlers added at
 * injection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class LeagueInfoPanelContent : MonoBehaviour
	{
		[Inject]
		private GameDataModel gameDataModel;

		[Inject]
		private CrateToolTypeItem.Factory crateToolTypeFactory;

		[Inject]
		private UISignal.DisplayLeagueInfosSignal displayLeagueInfosTrigger;

		[SerializeField]
		private GameObject container;
		
		[SerializeField]
		private Tooltip tooltip;

		[SerializeField]
		private RagnaUIText sc1ResourceLabel;

		[SerializeField]
		private RagnaUIText sc2ResourceLabel;

		[SerializeField]
		private RagnaUIText resourcesPerDayLabel;

		[SerializeField]
		private RagnaUIText mapLenghtLabel;

		[SerializeField]
		private RagnaUIText amountOfWallLabel;

		[SerializeField]
		private RagnaUIText timeLimitLabel;

		[SerializeField]
		private RagnaUIText title;
		
		[SerializeField]
		private RagnaUIText sc1;

		[SerializeField]
		private RagnaUIText sc2;

		[SerializeField]
		private RagnaUIText totalCard;

		[SerializeField]
		private RagnaUIText epicCard;

		[SerializeField]
		private RagnaUIText rareCard;

		[SerializeField]
		private RagnaUIText legendaryCard;

		[SerializeField]
		private RectTransform toolTypeRectTransform;

		[SerializeField]
		private HorizontalLayoutGroup crateTopContainer;

		[SerializeField]
		private HorizontalLayoutGroup crateBottomContainer;

		/// <summary>
		/// Crates fill two rows of four, so eight is the most shown. Ids 0-3 form the top row and
		/// ids 4-7 the bottom row.
		/// </summary>
		private const int NB_MAX_CRATE_TO_DISPLAY = 8;
		private const int NB_CRATE_BY_CONTAINER = 4;
		private const int LEFT_OFFSET = 60;
		private const int RIGHT_OFFSET = -60;
		/// <summary>
		/// Tooltip height is TOOTIP_BASE_OFFSET plus TOOTIP_ELEMENT_HEIGHT for each visible line.
		/// </summary>
		private const int TOOTIP_BASE_OFFSET = 140;
		private const int TOOTIP_ELEMENT_HEIGHT = 80;

		private LeagueVO leagueVO;
		/// <summary>
		/// Keyed by item id 0 to 7; OnClose relies on these consecutive keys when it indexes by its
		/// loop counter.
		/// </summary>
		private Dictionary<int, CrateToolTypeItem> crateToolTypeDictionary = new Dictionary<int, CrateToolTypeItem>();

		[Inject]
		private void InitByInject()
		{
			displayLeagueInfosTrigger += UpdateInformationsReceived;

			for (int i = 0; i < NB_MAX_CRATE_TO_DISPLAY; i++)
			{
				CrateToolTypeItem item = crateToolTypeFactory.Create();
				item.Id = i;
				item.OnClick += ShowToolTip;
				
				crateToolTypeDictionary.Add(i, item);
			}
		}

		public void Init(LeagueVO leagueVO)
		{
			tooltip.Hide();

			title.text = string.Format("RC_GENERAL_PANEL_310".ToLocalizedString(), leagueVO.SortOrder);
			this.leagueVO = leagueVO;
			sc1ResourceLabel.text = leagueVO.PVPBaseReward.Get(ResourceType.Soft1).ToString();
			sc2ResourceLabel.text = leagueVO.PVPBaseReward.Get(ResourceType.Soft2).ToString();
			timeLimitLabel.text = leagueVO.BattleDuration.ToTimeString(false);
		}

		private void ShowToolTip(int id, ToolTipValues toolTipValues, Vector3 position)
		{
			// Three lines always show: the two resource ranges and the card total. Each card
			// rarity with a nonzero count adds one more line.
			int nbElement = 3;

			tooltip.Show(position);
			// Ids 0 and 4 begin a row, so the tooltip shifts 60 to the right. Ids 3 and 7 end a
			// row and shift 60 to the left. Middle crates stay centred.
			if (id == 0 || id == 4)
			{
				toolTypeRectTransform.anchoredPosition3D = new Vector3(LEFT_OFFSET, toolTypeRectTransform.anchoredPosition3D.y, toolTypeRectTransform.anchoredPosition3D.z);	
			}
			else if (id == 3 || id == 7)
			{
				toolTypeRectTransform.anchoredPosition3D = new Vector3(RIGHT_OFFSET, toolTypeRectTransform.anchoredPosition3D.y, toolTypeRectTransform.anchoredPosition3D.z);
			}
			else
			{
				toolTypeRectTransform.anchoredPosition3D = new Vector3(0, toolTypeRectTransform.anchoredPosition3D.y, toolTypeRectTransform.anchoredPosition3D.z);
			}

			sc1.text = toolTipValues.sc1Minimum + " - " + toolTipValues.sc1Maximum;
			sc2.text = toolTipValues.sc2Minimum + " - " + toolTipValues.sc2Maximum;
			totalCard.text = "x" + toolTipValues.totalCards;

			if (toolTipValues.epicCards > 0)
			{
				epicCard.text = "x" + toolTipValues.epicCards.ToString();
				epicCard.transform.parent.gameObject.SetActive(true);
				nbElement += 1;
			}
			else
			{
				epicCard.transform.parent.gameObject.SetActive(false);
			}

			if (toolTipValues.rareCards > 0)
			{
				rareCard.text = "x" + toolTipValues.rareCards.ToString();
				rareCard.transform.parent.gameObject.SetActive(true);
				nbElement += 1;
			}
			else
			{
				rareCard.transform.parent.gameObject.SetActive(false);
			}

			if (toolTipValues.legendaryCard > 0)
			{
				legendaryCard.text = "x" + toolTipValues.legendaryCard.ToString();
				legendaryCard.transform.parent.gameObject.SetActive(true);
				nbElement += 1;
			}
			else
			{
				legendaryCard.transform.parent.gameObject.SetActive(false);
			}

			// Example: with epic and rare counts above zero and legendary at zero, 5 lines give
			// 140 + 5 × 80 = 540.
			toolTypeRectTransform.sizeDelta = new Vector2(toolTypeRectTransform.sizeDelta.x, TOOTIP_BASE_OFFSET + (nbElement * TOOTIP_ELEMENT_HEIGHT));
		}

		private void OnDestroy()
		{
			foreach(KeyValuePair<int, CrateToolTypeItem> kvPair in crateToolTypeDictionary)
			{
				kvPair.Value.OnClick -= ShowToolTip;
			}

			if (displayLeagueInfosTrigger != null)
			{
				displayLeagueInfosTrigger -= UpdateInformationsReceived;
			}
		}

		public void OnClose()
		{
			// SetParent(null) pulls each item out of its row, so the next details update can
			// reparent the items in sorted order.
			for(int i = 0; i < crateToolTypeDictionary.Count; i++)
			{
				crateToolTypeDictionary[i].transform.SetParent(null, false);
				crateToolTypeDictionary[i].gameObject.SetActive(false);
			}

			container.SetActive(false);
		}

		/// <summary>
		/// Sorts the received crate list in place by TotalTokens, ascending, then binds crates to
		/// items in that order and stops after eight. The first four go to the top row and the rest
		/// to the bottom row, so six crates make rows of 4 and 2. Items left without a crate are
		/// not touched here.
		/// </summary>
		private void UpdateInformationsReceived(GetLeagueDetailsResponseVO vo)
		{
			int i = 0;
			int j = 0;

			CrateInfoLeagueOrderingClass sorter = new CrateInfoLeagueOrderingClass();
			List<CrateVO> cratesReceived = vo.CrateList;
			cratesReceived.Sort(sorter);

			foreach (CrateVO item in cratesReceived)
			{
				if(i >= crateToolTypeDictionary.Count)
				{
					break;
				}

				CrateToolTypeItem crateToolTypeItem = crateToolTypeDictionary[i++];
				crateToolTypeItem.Init(item);
				crateToolTypeItem.gameObject.SetActive(true);

				if (j < NB_CRATE_BY_CONTAINER)
				{
					crateToolTypeItem.transform.SetParent(crateTopContainer.transform, false);
					j++;
				}
				else
				{
					crateToolTypeItem.transform.SetParent(crateBottomContainer.transform, false);
				}
			}

			mapLenghtLabel.text = vo.MapWidth + "x" + vo.MapHeight;
			amountOfWallLabel.text = vo.WallAmount.ToString();
		}
	}

	/// <summary>
	/// Orders crates by TotalTokens ascending only. Crates with equal totals compare as equal, and
	/// List.Sort does not keep their original order.
	/// </summary>
	public class CrateInfoLeagueOrderingClass : System.Collections.Generic.IComparer<CrateVO>
	{
		public int Compare(CrateVO x, CrateVO y)
		{
			int result = 0;

			if (result == 0)
			{
				result = x.TotalTokens.CompareTo(y.TotalTokens);
			}

			return result;
		}
	}
}
