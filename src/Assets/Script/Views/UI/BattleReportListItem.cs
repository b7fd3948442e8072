/*
 * Fills one row of the battle report list from a BattleReportVO and lets the player start a
 * revenge attack from it. Init writes the result header and the time since the battle ended, then
 * the attacker's details. It also shows hero icons, using the dead icon when a tombstone matches
 * the hero, along with stars, destruction percentage, trophies and the two looted soft currencies,
 * and wires the revenge button. Revenge runs checks on season time, cost, shield and a warning
 * popup. Paths that pass reach ConfirmStartPvP, either directly or as a popup's confirm callback.
 * ConfirmStartPvP prepares the battle model and loads the battle scene.
 */
using TMPro;
using Zenject;
using UnityEngine;
using UnityEngine.UI;
namespace BriroTia
{
	public class BattleReportListItem : MonoBehaviour
	{
		public class Factory : Factory<BattleReportListItem>
		{
			public Factory()
			{
			}
		}

		[Inject]
		public GlobalResourcesManager globalResourcesManager;

		[Inject]
		private PlayerModel playerModel;

		[Inject]
		private ResourcesModel<ResourcesVO> resourcesModel;

		[Inject]
		private BattleModel battleModel;

		[Inject]
		private ServerModel serverModel;

		[Inject]
		private GameDataModel gameDataModel;

		[Inject]
		private HeroModel heroModel;

		[Inject]
		private LoadBattleSceneCommand loadBattleSceneCommand;

		[Inject]
		private ShowConvertResourcesSmallCommand showConvertResourcesSmallCommand;

		[Inject]
		private UISignal.DisplayMessageSignal displayMessageSignal;

		[Inject]
		private ShowNoCrateRewardWarningPopupCommand showNoCrateRewardWarningPopupCommand;

		[Inject]
		private ShowShieldWarningSmallCommand showShieldWarningSmallCommand;

		[Header("Header")]
		public Image backgroundResult;

		public Sprite[] backgroundResultSprites;

		public RagnaUIText battleStateLabel;

		public RagnaUIText elapsedTimeLabel;

		[Header("Body")]
		public RagnaUIText enemyLevelLabel;

		public RagnaUIText enemyNameLabel;

		public RagnaUIText enemyTrophiesLabel;

		public RawImage[] heroesIcon;

		public GameObject[] crosses;

		[Header("Footer")]
		public Image[] stars;

		public RagnaUIText percentage;

		public RagnaUIText nbTropiesWon;

		public PriceComponent revengePrice;

		public Button revengeButton;

		public Image buttonImage;

		[SerializeField]
		private Color32 wonColor;

		[SerializeField]
		private Color32 losedColor;

		[SerializeField]
		private Color32 normalColor;

		[SerializeField]
		private Color32 disabledColor;

		[SerializeField]
		private BattleReportRewardItem battleReportRewardSC1;

		[SerializeField]
		private BattleReportRewardItem battleReportRewardSC2;

		[SerializeField]
		private Transform rewardRoot;

		private BattleReportVO vo;

		/// <summary>
		/// Hero icons are hidden first and re-shown one per hero; stars are only switched on here,
		/// so any not reached keep the state the prefab gives them.
		/// </summary>
		public void Init(BattleReportVO vo)
		{
			this.vo = vo;
			for (int i = 0; i < heroesIcon.Length; i++)
			{
				heroesIcon[i].gameObject.SetActive(value: false);
			}
			// Elapsed time is the server's current UTC time minus vo.EndTime, formatted and
			// inserted into the localized template.
			elapsedTimeLabel.text = string.Format(BriroTiaExtensions.ToLocalizedString("RC_GENERAL_PANEL_273"), (serverModel.UTCTime.Value - vo.EndTime).ToTimeString(false));
			// Background sprite index 0 is used for a defeat and index 1 for a victory.
			if (!vo.Victory)
			{
				battleStateLabel.text = BriroTiaExtensions.ToLocalizedString("RC_GENERAL_PANEL_058");
				backgroundResult.sprite = backgroundResultSprites[0];
			}
			else
			{
				battleStateLabel.text = BriroTiaExtensions.ToLocalizedString("RC_GENERAL_PANEL_059");
				backgroundResult.sprite = backgroundResultSprites[1];
			}
			// An already revenged report keeps a clickable but greyed button whose click only
			// shows a message.
			if (vo.IsRevenged)
			{
				buttonImage.color = disabledColor;
				revengeButton.onClick.AddListener(DisplayReportDone);
			}
			else
			{
				buttonImage.color = normalColor;
				revengeButton.onClick.AddListener(Revenge);
			}
			enemyLevelLabel.text = vo.AttackerLevel.ToString();
			enemyNameLabel.text = vo.AttackerName;
			enemyTrophiesLabel.text = vo.AttackerTrophies.ToString();
			if (vo.Heroes != null)
			{
				// heroesIcon and crosses share the index j, so both arrays need at least
				// vo.Heroes.Count entries.
				for (int j = 0; j < vo.Heroes.Count; j++)
				{
					HeroVO heroVO = heroModel.Get(vo.Heroes[j]);
					heroesIcon[j].gameObject.SetActive(value: true);
					// A hero counts as dead when any tombstone in the report carries its id; the
					// first match ends the search.
					bool hasTombstone = false;
					foreach (TombstoneVO tombStone in vo.TombStones)
					{
						if (vo.Heroes[j] == tombStone.HeroId)
						{
							hasTombstone = true;
							break;
						}
					}
					heroesIcon[j].texture = ((!hasTombstone) ? globalResourcesManager.GetResourceById<Texture2D>(heroVO.IconId) : globalResourcesManager.GetResourceById<Texture2D>(heroVO.IconDeadId));
					crosses[j].SetActive(hasTombstone);
				}
			}
			// Shows stars[0] to stars[vo.Stars - 1]; for example, 2 stars turns on stars[0] and
			// stars[1].
			for (int k = 0; k < vo.Stars; k++)
			{
				stars[k].gameObject.SetActive(value: true);
			}
			// The fraction is scaled and floored: 0.457 gives Floor(45.7) = 45, shown as "45%".
			percentage.text = $"{System.Math.Floor(vo.PercentageDestroyed * 100f)}%";
			nbTropiesWon.text = vo.DefenderTrophiesWon.ToSignedString();
			// The resource type's integer value indexes LootedResources.Resources, and an index
			// past the list counts as 0. The amount is negated, so a stored 500 displays as -500
			// in the lost colour.
			int resourceIndex = (int)ResourceType.Soft1;
			AddReward((resourceIndex < vo.LootedResources.Resources.Count) ? -vo.LootedResources.Resources[resourceIndex] : 0, ResourceType.Soft1, battleReportRewardSC1);
			resourceIndex = (int)ResourceType.Soft2;
			AddReward((resourceIndex < vo.LootedResources.Resources.Count) ? -vo.LootedResources.Resources[resourceIndex] : 0, ResourceType.Soft2, battleReportRewardSC2);
			nbTropiesWon.color = ((vo.DefenderTrophiesWon >= 0) ? wonColor : losedColor);
			// The revenge price is the PvP cost of the player's current league, not anything
			// stored in the report.
			LeagueVO leagueVO = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);
			revengePrice.SetPrice(leagueVO.PvPCost, false, false, true);
		}

		/// <summary>
		/// Moves the prefab-assigned item under rewardRoot as the last child, so SC1 then SC2 keep
		/// their call order. The icon is picked from resourcesIcon by the resource type's integer
		/// value.
		/// </summary>
		private void AddReward(int amount, ResourceType type, BattleReportRewardItem item)
		{
			item.transform.SetParent(rewardRoot, worldPositionStays: false);
			item.transform.SetAsLastSibling();
			item.Price.text = amount.ToSignedString();
			item.Price.color = ((amount >= 0) ? wonColor : losedColor);
			item.Icon.sprite = globalResourcesManager.AssetResources.resourcesIcon[(int)type];
		}

		/// <summary>
		/// Refused with a message unless the season's remaining time exceeds BattlePreventTime.
		/// Otherwise the checks run in this order. Lacking the league's PvP cost opens the
		/// convert-resources popup. An active shield opens the shield warning. With no shield, the
		/// no-crate warning opens until NoCrateRewardFullPopupShown is set, and after that the
		/// battle starts at once.
		/// </summary>
		private void Revenge()
		{
			if (serverModel.SeasonRemainingTime.Value > gameDataModel.GameConfigs.BattlePreventTime)
			{
				// Positive while a shield is active; for example, an end of 1000 and a current
				// time of 940 give 60.
				int shieldTimeRemaining = playerModel.ShieldEndTime - serverModel.UTCTime.Value;
				LeagueVO leagueVO = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);
				if (resourcesModel.HasEnoughResources(leagueVO.PvPCost))
				{
					if (shieldTimeRemaining <= 0)
					{
						if (playerModel.NoCrateRewardFullPopupShown)
						{
							ConfirmStartPvP();
						}
						else
						{
							showNoCrateRewardWarningPopupCommand.Fire(ConfirmStartPvP, CancelStartPvP);
						}
					}
					else
					{
						showShieldWarningSmallCommand.Fire(ConfirmStartPvP, new Ref<int>(shieldTimeRemaining));
					}
				}
				else
				{
					showConvertResourcesSmallCommand.Fire(leagueVO.PvPCost, ConfirmStartPvP, CancelStartPvP);
				}
			}
			else
			{
				displayMessageSignal.Fire(BriroTiaExtensions.ToLocalizedString("RC_NEGATIVE_ALERT_016"), MessageType.Negative);
			}
		}

		private void DisplayReportDone()
		{
			displayMessageSignal.Fire(BriroTiaExtensions.ToLocalizedString("RC_NEGATIVE_ALERT_036"), MessageType.Negative);
		}

		/// <summary>
		/// Resets the battle counter, clears any requested PvE with -1, switches to PvP and records
		/// this report's Id as the revenge target. All of this is set before the battle scene load
		/// is fired.
		/// </summary>
		private void ConfirmStartPvP()
		{
			battleModel.BattleCounter = 0;
			battleModel.RequestedPVE = -1;
			battleModel.BattleMode = BattleMode.PVP;
			battleModel.RevengeReportId = vo.Id;
			loadBattleSceneCommand.Fire(new Ref<bool>(value: false));
		}

		/// <summary>
		/// Given to the popups as their cancel path; declining needs no action from this row.
		/// </summary>
		private void CancelStartPvP()
		{
		}
	}
}
