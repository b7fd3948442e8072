/*
 * Shows a league's standings. Show takes the entries and a league id and copies them into the list
 * that the scroller's delegate methods read. It adds a copy of the local player at their old
 * position, sorts the list, adds a marker row and reloads the scroller. PlayAnimation then slides
 * the old row onto the new one, removes the copy and reloads again. Update keeps the parent
 * popup's title showing the time left in the season.
 */
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class NewStandingsSmallContent : BasePopupContent, IEnhancedScrollerDelegate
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
		private LeaderBoardPlayerListItem.Factory factory;

		[Inject]
		public UISignal.CheckPopupToOpensignal checkPopupToOpensignal;

		[SerializeField]
		private EnhancedScroller myScroller;

		[SerializeField]
		private RagnaUIText leagueNameLabel;

		[SerializeField]
		private RawImage currentLeagueIcon;

		private BasePopup panelPopup;

		/// <summary>
		/// Backing data for every scroller callback. Besides the real entries, it holds one blank
		/// marker row, plus the old-position copy until the animation ends.
		/// </summary>
		private List<LeaderboardEntryVO> list;

		private LeaderboardEntryVO newPosition;

		private LeaderboardEntryVO oldPosition;

		public LeagueVO LeagueVO
		{
			get;
			private set;
		}

		public override Popup Type
		{
			get
			{
				return Popup.Panel;
			}
		}

		[Inject]
		private void Constructor()
		{
			myScroller.Delegate = this;
			list = new List<LeaderboardEntryVO>();
		}

		public override void OnDeactivated()
		{
			base.OnDeactivated();
			// The coroutine runs on a shared helper because Unity does not run coroutines on an
			// inactive object. The one-frame wait fires the signal after deactivation has
			// finished.
			CoroutineHelper.Instance.StartCoroutine(DelayedDeactivatedAction());
		}

		private IEnumerator DelayedDeactivatedAction()
		{
			yield return null;
			checkPopupToOpensignal.Fire();
		}

		public void Show(IList<LeaderboardEntryVO> items, int leagueId)
		{
			myScroller.HideCells();
			myScroller.ScrollRect.vertical = false;
			list.Clear();
			list.AddRange(items);
			newPosition = list.Find((LeaderboardEntryVO e) => e.UserId == playerModel.UserId);
			// The copy reuses the local player's trophies, name, level and id, so only its
			// position differs from the real entry.
			oldPosition = new LeaderboardEntryVO(playerModel.OldLeaderboardPosition, newPosition.Trophies, newPosition.UserName, newPosition.Level, newPosition.UserId);
			list.Add(oldPosition);
			LeagueVO = gameDataModel.LeagueModel.Get(leagueId);
			leagueNameLabel.text = LeagueVO.DisplayName.ToLocalizedString();
			currentLeagueIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(LeagueVO.IconId);
			// The sort must come before AddPromoteItem, which scans in position order.
			list.Sort((LeaderboardEntryVO x, LeaderboardEntryVO y) => x.Position.CompareTo(y.Position));
			AddPromoteItem();
			LoadContent();
			// Vertical dragging is off and the view is pinned at scroll position 1. The animation
			// starts from the completion callback of a zero-length tween, not inline.
			myScroller.ScrollPosition = 1f;
			base.transform.DOScaleX(1f, 0f).OnComplete(delegate
			{
				PlayAnimation();
			});
		}

		private void PlayAnimation()
		{
			LeaderBoardPlayerListItem[] items = myScroller.GetComponentsInChildren<LeaderBoardPlayerListItem>(true);
			LeaderBoardPlayerListItem oldItem = null;
			LeaderBoardPlayerListItem newItem = null;
			foreach (LeaderBoardPlayerListItem item in items)
			{
				// Only cells bound to an entry count. If the old and new positions are equal, the
				// first branch wins, newItem stays null and the list is just reloaded without
				// animation.
				if (item.Vo != null)
				{
					if (item.Vo.Position == oldPosition.Position)
					{
						oldItem = item;
					}
					else if (item.Vo.Position == newPosition.Position)
					{
						newItem = item;
					}
				}
			}
			if (oldItem != null && newItem != null)
			{
				newItem.transform.localScale = Vector3.zero;
				// The old row widens for 0.5 s, moves onto the new row over 1 s, then narrows for
				// 0.5 s, two seconds in all. The hidden new row reappears once the copy is
				// removed.
				Sequence sequence = DOTween.Sequence();
				sequence.Append(oldItem.GetComponent<RectTransform>().DOScaleX(1.05f, 0.5f));
				sequence.Append(oldItem.GetComponent<RectTransform>().DOAnchorPos(newItem.GetComponent<RectTransform>().anchoredPosition, 1f, false));
				sequence.Append(oldItem.GetComponent<RectTransform>().DOScaleX(1f, 0.5f));
				sequence.OnComplete(delegate
				{
					list.Remove(oldPosition);
					newItem.transform.localScale = Vector3.one;
					LoadContent();
				});
				sequence.Play();
			}
			else
			{
				list.Remove(oldPosition);
				LoadContent();
			}
		}

		private void LoadContent()
		{
			myScroller.ReloadData();
		}

		/// <summary>
		/// Inserts an empty marker before the first entry, in position order, whose trophies are
		/// below the promotion threshold. For example, a threshold of 100 and trophies 150, 120, 90
		/// put it at index 2. If no entry is below, it goes last.
		/// </summary>
		private void AddPromoteItem()
		{
			bool inserted = false;
			for (int i = 0; i < list.Count; i++)
			{
				LeaderboardEntryVO leaderboardEntryVO = list[i];
				if (leaderboardEntryVO.Trophies < LeagueVO.PromotedThreshold)
				{
					inserted = true;
					list.Insert(i, new LeaderboardEntryVO(-1, -1, string.Empty, -1, string.Empty));
					break;
				}
			}
			if (!inserted)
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

		/// <summary>
		/// Finds the parent popup lazily, then rewrites its title every frame.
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

		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			return list.Count;
		}

		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			return 140f;
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			LeaderBoardPlayerListItem leaderBoardPlayerListItem = scroller.GetCellView(factory) as LeaderBoardPlayerListItem;
			LeaderboardEntryVO leaderboardEntryVO = list[dataIndex];
			// Above the promotion threshold gives Promote, below the demotion threshold gives
			// Demote, anything else Keep. With thresholds 200 and 50, 250 is Promote, 200 Keep and
			// 30 Demote.
			leaderBoardPlayerListItem.Init(leaderboardEntryVO, LeagueVO, (leaderboardEntryVO.Trophies > LeagueVO.PromotedThreshold) ? PromotionStatus.Promote : ((leaderboardEntryVO.Trophies < LeagueVO.DemotedThreshold) ? PromotionStatus.Demote : PromotionStatus.Keep));
			return leaderBoardPlayerListItem;
		}
	}
}
