/*
 * Shows a league's leaderboard entries in an EnhancedScroller, with one blank marker entry
 * inserted at the promotion cut. Init picks the league whose thresholds classify the entries, so
 * it must run before Refresh. Refresh inserts the marker into the supplied list itself and reloads
 * the scroller, which then calls back into the three handler methods. Next closes the panel and,
 * when a league reward is pending, opens the season end content.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class LastWeekLeaderboardPanelContent : BasePopupContent, IEnhancedScrollerDelegate
	{
		[Inject]
		private ServerModel serverModel;
		[Inject]
		private GlobalResourcesManager globalResourcesManager;
		[Inject]
		private GameDataModel gameDataModel;
		[Inject]
		public PlayerModel playerModel;

		[Inject]
		private ShowSeasonEndSmallContentCommand showSeasonEndSmallContentCommand;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		[Inject]
		private LeaderBoardPlayerListItem.Factory factory;

		private IList<LeaderboardEntryVO> list;

		[SerializeField]
		public Transform leaderboardListRoot;

		[SerializeField]
		private EnhancedScroller myScroller;

		public LeagueVO LeagueVO { get; private set; }

		public override Popup Type { get { return Popup.Panel; } }

		private BasePopup panelPopup;

		public override void OnActivated()
		{
			base.OnActivated();
		}

		public void Init(int currentLeagueId)
		{
			int leagueId = currentLeagueId;
			LeagueVO = gameDataModel.LeagueModel.Get(leagueId);
		}

		/// <summary>
		/// A PendingLeagueReward of zero still counts as pending; only negative values skip the
		/// season end content.
		/// </summary>
		public void Next()
		{
			hidePopupSignal.Fire(Popup.Panel);

			if(playerModel.PendingLeagueReward >= 0)
			{
				showSeasonEndSmallContentCommand.Fire();
			}
		}

		/// <summary>
		/// True when the entry at index and the one after it fall in different bands. With
		/// PromotedThreshold 100 and DemotedThreshold 20, 150 trophies is Promote, 100 is Keep
		/// because the test is strict, and 10 is Demote. The last index always returns false.
		/// </summary>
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

		/// <summary>
		/// The marker is inserted into the caller's list, not a copy, so refreshing twice with the
		/// same list adds a second marker.
		/// </summary>
		public void Refresh(IList<LeaderboardEntryVO> list)
		{
			this.list = list;

			AddPromoteItem();

			LoadContent();
		}

		/// <summary>
		/// Scans in list order and inserts the marker before the first entry below
		/// PromotedThreshold. If no entry is below it, the marker goes last, and an empty list ends
		/// up holding only the marker.
		/// </summary>
		private void AddPromoteItem()
		{
			bool done = false;
			for (int i = 0; i < list.Count; i++)
			{
				LeaderboardEntryVO vo = list[i];
				if (vo.Trophies < LeagueVO.PromotedThreshold)
				{
					done = true;
					list.Insert(i, new LeaderboardEntryVO(-1, -1, string.Empty, -1, string.Empty));
					break;
				}
			}

			if (!done)
			{
				if (list.Count > 0)
				{
					list.Insert(list.Count, new LeaderboardEntryVO(-1, -1, string.Empty, -1, string.Empty));
				}
				else
				{
					list.Insert(0, new LeaderboardEntryVO(-1, -1, string.Empty, -1, string.Empty));
				}
			}
		}

		public override void OnDeactivated()
		{
			base.OnDeactivated();
		}

		private void LoadContent()
		{
			myScroller.Delegate = this;
			myScroller.ReloadData();
		}

		#region EnhancedScroller Handlers

		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			return list.Count;
		}

		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			// Every row has the same fixed height of 140.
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
