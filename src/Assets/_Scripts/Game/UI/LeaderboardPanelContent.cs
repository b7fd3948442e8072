/*
 * Browses league leaderboards. Show fills the header for a league and turns on the loading
 * spinner. Refresh later receives the entries, inserts promotion and demotion marker rows, and
 * reloads the EnhancedScroller, which reads the rows back through the handler methods. The next
 * and previous buttons switch the shown league and fire a new request, recording its id in
 * lastRequestedLeagueId so Refresh can ignore results for any other league. Update rewrites the
 * parent popup's title every frame with the season's remaining time.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Zenject;

namespace BriroTia
{
	public class LeaderboardPanelContent : BasePopupContent, IEnhancedScrollerDelegate
	{
		[Inject]
		private ServerModel serverModel;
		[Inject]
		private GlobalResourcesManager globalResourcesManager;
		[Inject]
		private GameDataModel gameDataModel;
		[Inject]
		private GetLeaderboardCommand getLeaderboardCommand;
		[Inject]
		public PlayerModel playerModel;

		private List<LeaderboardEntryVO> list;

		[Inject]
		private LeaderBoardPlayerListItem.Factory factory;

		[Inject]
		private ShowPlanetListFullScreenCommand showPlanetListFullScreenCommand;

		[SerializeField]
		private EnhancedScroller myScroller;

		[SerializeField]
		private RagnaUIText leagueNameLabel;

		[SerializeField]
		private RawImage currentLeagueIcon;

		[SerializeField]
		private RagnaUIText leagueOrderLabel;

		[SerializeField]
		private GameObject demotedBox;

		[SerializeField]
		private GameObject nextLeagueButton;

		[SerializeField]
		private GameObject loadingSpinner;

		public LeagueVO LeagueVO { get; private set; }

		public override Popup Type { get { return Popup.Panel; } }

		private BasePopup panelPopup;

		/// <summary>
		/// A value of -1 means no league has been requested from this panel since activation, and
		/// Refresh then accepts any result.
		/// </summary>
		private int lastRequestedLeagueId;

		public override void OnActivated()
		{
			// Reset before base activation so the first result after opening is accepted whatever
			// its league id.
			lastRequestedLeagueId = -1;
			base.OnActivated();
		}

		public void Show(int currentLeagueId)
		{
			loadingSpinner.SetActive(true);
			CleanLeaderboardPanel();

			int leagueId = currentLeagueId;
			LeagueVO = gameDataModel.LeagueModel.Get(leagueId);
			leagueNameLabel.text = LeagueVO.DisplayName.ToLocalizedString();

			// The next button appears only when a promotion league exists; a PromoteId of -1 means
			// there is none.
			bool hasNextLeague = !(LeagueVO.PromoteId == -1);
			nextLeagueButton.SetActive(hasNextLeague);

			currentLeagueIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(LeagueVO.IconId);
			leagueOrderLabel.text = LeagueVO.SortOrder.ToString();

			// The demote tag needs both a lower league and a positive threshold, so a league with
			// DemotedThreshold 0 hides it.
			bool loadDemoteTag = LeagueVO.DemoteId != -1 && LeagueVO.DemotedThreshold > 0;
			demotedBox.SetActive(loadDemoteTag);
		}

		public bool IsLastOfCategory(int index)
		{
			if (index == list.Count - 1)
			{
				return false;
			}

			var leaderboardEntryVo = list[index];

			PromotionStatus currentPromotionStatus = leaderboardEntryVo.Trophies > LeagueVO.PromotedThreshold ? PromotionStatus.Promote : leaderboardEntryVo.Trophies < LeagueVO.DemotedThreshold ? PromotionStatus.Demote : PromotionStatus.Keep;
			
			var nextleaderboardEntryVo = list[index + 1];

			PromotionStatus nextPromotionStatus = nextleaderboardEntryVo.Trophies > LeagueVO.PromotedThreshold ? PromotionStatus.Promote : nextleaderboardEntryVo.Trophies < LeagueVO.DemotedThreshold ? PromotionStatus.Demote : PromotionStatus.Keep;

			return (currentPromotionStatus != nextPromotionStatus);
		}

		public void Refresh(IList<LeaderboardEntryVO> list, int leagueId)
		{
			// Drops results for any league other than the last one requested. For example, the
			// player moves to league 5 and then back to 4; a late result for league 5 arrives
			// while lastRequestedLeagueId is 4 and is ignored.
			if (leagueId == lastRequestedLeagueId || lastRequestedLeagueId == -1)
			{
				CleanLeaderboardPanel();
				// The as cast yields null when the list is not a List<LeaderboardEntryVO>, so
				// callers must pass one. The markers are then inserted into that same list.
				this.list = list as List<LeaderboardEntryVO>;
				loadingSpinner.SetActive(false);

				// The demotion marker goes in first, so the promotion scan sees it. The promotion
				// scan also stops at any entry with a negative Position.
				AddDemoteItem();
				AddPromoteItem();

				LoadContent();
			}
		}

		private void LoadContent()
		{
			myScroller.Delegate = this;
			myScroller.ReloadData();
		}

		/// <summary>
		/// Skipped when PromotedThreshold is -1. Inserts a blank marker before the first entry
		/// below the threshold. When no entry qualifies, it appends the marker if the list holds
		/// two or more entries, and puts it first if the list holds zero or one.
		/// </summary>
		private void AddPromoteItem()
		{
			if (LeagueVO.PromotedThreshold != -1)
			{
				bool done = false;
				for (int i = 0; i < list.Count; i++)
				{
					LeaderboardEntryVO vo = list[i];
					if (vo.Trophies < LeagueVO.PromotedThreshold || vo.Position < 0)
					{
						done = true;
						list.Insert(i, new LeaderboardEntryVO(-1, -1, string.Empty, -1, string.Empty));
						break;
					}
				}

				if (!done)
				{
					if (list.Count > 1)
					{
						list.Insert(list.Count, new LeaderboardEntryVO(-1, -1, string.Empty, -1, string.Empty));
					}
					else
					{
						list.Insert(0, new LeaderboardEntryVO(-1, -1, string.Empty, -1, string.Empty));
					}
				}
			}
		}

		/// <summary>
		/// Skipped when DemotedThreshold is -1. Inserts a marker with -2 as its first argument
		/// before the first entry below the threshold; otherwise it appends the marker, also into
		/// an empty list.
		/// </summary>
		private void AddDemoteItem()
		{
			if (LeagueVO.DemotedThreshold != -1)
			{
				bool done = false;
				for (int i = 0; i < list.Count; i++)
				{
					LeaderboardEntryVO vo = list[i];
					if (vo.Trophies < LeagueVO.DemotedThreshold)
					{
						done = true;
						list.Insert(i, new LeaderboardEntryVO(-2, -1, string.Empty, -1, string.Empty));
						break;
					}
				}

				if (!done)
				{
					if (list.Count > 0)
					{
						list.Add(new LeaderboardEntryVO(-2, -1, string.Empty, -1, string.Empty));
					}
					else
					{
						list.Add(new LeaderboardEntryVO(-2, -1, string.Empty, -1, string.Empty));
					}
				}
			}
		}

		public void ShowPlanets()
		{
			showPlanetListFullScreenCommand.Fire();
		}

		public override void OnDeactivated()
		{
			base.OnDeactivated();
		}

		private void CleanLeaderboardPanel()
		{
			myScroller.HideCells();
		}

		/// <summary>
		/// Show runs before the id is recorded and the request is fired, so the header and spinner
		/// update at once while the list waits for a Refresh carrying this id.
		/// </summary>
		public void OnNextLeagueClick()
		{
			if(LeagueVO.PromoteId != -1)
			{
				CleanLeaderboardPanel();

				int nextLeague = LeagueVO.PromoteId;
				Show(nextLeague);
				lastRequestedLeagueId = nextLeague;
				getLeaderboardCommand.Fire(new LeaderboardRequestVO(nextLeague));
			}
		}

		public void OnPreviousLeagueClick()
		{
			if(LeagueVO.DemoteId != -1)
			{
				CleanLeaderboardPanel();

				int previousLeague = LeagueVO.DemoteId;
				Show(previousLeague);
				lastRequestedLeagueId = previousLeague;
				getLeaderboardCommand.Fire(new LeaderboardRequestVO(previousLeague));
			}
		}

		/// <summary>
		/// The parent popup is looked up and cached; until one is found the title is left alone.
		/// The title is reformatted every frame so the countdown stays current.
		/// </summary>
		private void Update()
		{
			if (panelPopup == null)
			{
				panelPopup = GetComponentInParent<BasePopup>();
			}

			if (panelPopup != null)
			{
				panelPopup.titleText.text = string.Format("RC_GENERAL_PANEL_229".ToLocalizedString(), serverModel.SeasonRemainingTime.Value.ToTimeString(false));
			}
		}

		#region EnhancedScroller Handlers

		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			return list.Count;
		}

		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			return 140;
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			LeaderBoardPlayerListItem cellView = scroller.GetCellView(factory) as LeaderBoardPlayerListItem;
			var vo = list[dataIndex];
			cellView.Init(vo, LeagueVO, vo.Trophies > LeagueVO.PromotedThreshold ? PromotionStatus.Promote : vo.Trophies < LeagueVO.DemotedThreshold ? PromotionStatus.Demote : PromotionStatus.Keep);

			return cellView;
		}

		#endregion
	}
}
