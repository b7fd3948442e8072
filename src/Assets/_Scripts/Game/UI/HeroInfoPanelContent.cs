/*
 * Fills a hero details panel from a UserHeroVO handed in through Init and lets the player level
 * the hero up. Init must run before activation, because OnActivated reads the stored hero to set
 * the labels, icons, token progress bar, upgrade button and stat rows. OnActivated creates the
 * stat rows through StatsBuilder and parents them under statContainer. OnDeactivated destroys
 * them, so each activation builds a fresh set. LevelUp checks tokens first and resources second,
 * and sends a resource shortfall to a conversion prompt whose confirm callback retries the
 * level-up with conversion enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class HeroInfoPanelContent : BasePopupContent
	{
		[Inject]
		private ResourcesModel<ResourcesVO> resourcesModel;

		[Inject]
		private GameDataModel gameDataModel;

		[Inject]
		private GlobalResourcesManager globalResources;

		[Inject]
		private LevelUpHeroCommand levelUpHeroCommand;

		[Inject]
		private BuildingStatsItem.Factory buildingStatsItemfactory;

		[Inject]
		private UISignal.DisplayMessageSignal displayMessageSignalTrigger;

		[Inject]
		private ShowConvertResourcesSmallCommand showConvertResourcesSmallCommand;

		[Inject]
		private TutorialSignal.CloseHeroPanelSignal tutorialCloseHeroPanel;

		[Inject]
		private StatsBuilder statsBuilder;

		public override Popup Type { get { return Popup.Panel; } }

		[SerializeField]
		private GameObject mask;

		[SerializeField]
		private Sprite[] upgradeButtonSprites;

		[SerializeField]
		private Image upgradeButtonBackground;

		[SerializeField]
		private Animator upgradableAnimator;

		public GameObject upgradeButton;
		public PriceComponent priceUpgrade;
		public RagnaUIText upgradeButtonText;
		public Transform statContainer;
		public RagnaUIText typeHeroLabel;
		public RagnaUIText rarityLabel;
		public RagnaUIText descriptionLabel;
		public RagnaUIText levelLabel;
		public RagnaUIText xpRewardLabel;
		public RagnaUIText passiveDescriptionLabel;
		public RagnaUIText skillNameLabel;
		public RagnaUIText skillDescriptionLabel;
		public Image skillIcon;
		public RawImage heroIcon;
		public RawImage classIcon;
		public Slider promoteSlider;
		public RagnaUIText promoteLabel;
		public Image promoteSliderFill;
		public Image promoteIcon;
		public Sprite[] promoteSliderSprites;
		public Sprite[] promoteIconSprites;
		public Image rarityBox;
		public Sprite[] rarityBoxes;
		public RagnaUIText typeTitle;
		public RagnaUIText rarityTitle;

		private UserHeroVO vo;
		private IList<BuildingStatsItem> statItemList;

		/// <summary>
		/// Tokens gate the upgrade before resources do: without enough tokens only a negative
		/// message appears, even when resources suffice. With tokens but not enough resources, the
		/// conversion prompt gets the current level cost and the two callbacks below.
		/// </summary>
		public void LevelUp()
		{
			bool hasEnoughResources = resourcesModel.HasEnoughResources(vo.CurrentLevel.Cost);
			bool hasPrerequisite = vo.Tokens >= vo.TokenUpgradePrice;

			if (hasPrerequisite)
			{
				if (hasEnoughResources)
				{
					levelUpHeroCommand.Fire(new LevelUpHeroServiceRequestVO(vo.Id, false));
				}
				else
				{
					showConvertResourcesSmallCommand.Fire(vo.CurrentLevel.Cost, ValidateUpgradeWithConvertResources, CancelUpgradeWithConvertResources);
				}
			}
			else
			{
				displayMessageSignalTrigger.Fire("RC_NEGATIVE_ALERT_041".ToLocalizedString(), MessageType.Negative);
			}
		}

		/// <summary>
		/// The conversion prompt calls this on confirm. It differs from the direct path in LevelUp
		/// only by the true flag in the request.
		/// </summary>
		private void ValidateUpgradeWithConvertResources()
		{
			levelUpHeroCommand.Fire(new LevelUpHeroServiceRequestVO(vo.Id, true));
		}

		private void CancelUpgradeWithConvertResources()
		{
		}

		public override void OnActivated()
		{
			base.OnActivated();

			levelLabel.text = vo.Level + string.Empty;
			typeHeroLabel.text = vo.HeroVO.Type.ToLocalizedString();
			rarityLabel.text = gameDataModel.RarityModel.Get((int)vo.HeroVO.Rarity).Name.ToLocalizedString();
			descriptionLabel.text = vo.HeroVO.Description.ToLocalizedString();
			passiveDescriptionLabel.text = vo.HeroVO.passiveSkillVO.Description.ToLocalizedString();
			skillNameLabel.text = vo.HeroVO.skillVO.Name.ToLocalizedString();
			skillDescriptionLabel.text = vo.HeroVO.skillVO.Description.ToLocalizedString();
			skillIcon.sprite = globalResources.GetResourceById<Sprite>(vo.HeroVO.skillVO.IconId);
			heroIcon.texture = globalResources.GetResourceById<Texture2D>(vo.HeroVO.IconId);
			classIcon.texture = globalResources.GetResourceById<Texture2D>(vo.HeroVO.ClassIconResourceId);

			bool hasPrerequisite = vo.Tokens >= vo.TokenUpgradePrice;
			// hasPrerequisite and hasReachedMax drive every visual choice below. The mask and
			// shine show only while the hero can upgrade now, meaning it has enough tokens and is
			// still under LevelMax.
			bool hasReachedMax = vo.Level >= vo.HeroVO.LevelMax;
			var active = (!hasReachedMax && hasPrerequisite);
			mask.SetActive(active);
			// The Shine parameter is set only when the animator's own object is active.
			if (upgradableAnimator.gameObject.activeSelf)
			{
				upgradableAnimator.SetBool("Shine", active);
			}

			// The hero's Levels table is indexed by the current level number, so it must hold an
			// entry at index vo.Level, including when the hero is at LevelMax.
			xpRewardLabel.text = vo.HeroVO.Levels[vo.Level].XpReward.ToString();
			// Rarity values are treated as starting at 1: rarity 1 picks rarityBoxes[0] and rarity
			// 3 picks rarityBoxes[2].
			rarityBox.sprite = rarityBoxes[(int)vo.HeroVO.Rarity - 1];

			Color rarityColor = Color.white;
			ColorUtility.TryParseHtmlString(gameDataModel.RarityModel.Get((int)vo.HeroVO.Rarity).HexColor, out rarityColor);

			typeTitle.color = rarityColor;
			rarityTitle.color = rarityColor;

			// Promotion/Prestige/Evolve stuffs
			promoteSlider.value = hasReachedMax ? 1f : (float)vo.Tokens / (float)vo.TokenUpgradePrice;
			// Sprite index 2 means max level, 1 means enough tokens and 0 means not enough. The
			// slider above shows tokens over price, so 3 tokens against a price of 10 gives 0.3.
			promoteSliderFill.sprite = hasReachedMax ? promoteSliderSprites[2] : hasPrerequisite ? promoteSliderSprites[1] : promoteSliderSprites[0];
			promoteIcon.sprite = hasReachedMax ? promoteIconSprites[2] : hasPrerequisite ? promoteIconSprites[1] : promoteIconSprites[0];
			promoteLabel.text = hasReachedMax ? "RC_GENERAL_PANEL_026".ToLocalizedString() : string.Format("{0}/{1}", vo.Tokens, vo.TokenUpgradePrice);

			priceUpgrade.SetPrice(vo.HeroVO.Levels[vo.Level].Cost, false, true, false);
			upgradeButton.gameObject.SetActive(!hasReachedMax);
			// The normal background is restored on every activation, so the locked sprite set for
			// a hero without tokens does not carry over to the next hero shown.
			upgradeButtonBackground.sprite = upgradeButtonSprites[0];
			if (hasReachedMax)
			{
				upgradeButtonText.text = "RC_GENERAL_PANEL_026".ToLocalizedString();
			}
			else if (!hasPrerequisite)
			{
				upgradeButtonBackground.sprite = upgradeButtonSprites[1];
				upgradeButtonText.text = "RC_GENERAL_PANEL_130".ToLocalizedString();	
			}
			else
			{
				// The button text formats in the next level number, so a level 4 hero shows 5.
				upgradeButtonText.text = String.Format("RC_GENERAL_PANEL_226".ToLocalizedString(), vo.Level + 1);	
			}
			
			// The last argument is whether an upgrade is possible now, the same condition that
			// drives the mask.
			statItemList = statsBuilder.CreateBuildingStatsItem(vo, buildingStatsItemfactory, globalResources, hasPrerequisite && !hasReachedMax);

			for (int i = 0; i < statItemList.Count; i++)
			{
				BuildingStatsItem item = statItemList[i];
				item.transform.SetParent(statContainer, false);
				item.SetStyle(BuildingStatsItem.StatItemStyle.Panel);
			}
		}

		/// <summary>
		/// Destroys the rows built in OnActivated and empties the list, so OnActivated must have
		/// run first or statItemList is null. The tutorial close signal fires only after this
		/// cleanup.
		/// </summary>
		public override void OnDeactivated()
		{
			base.OnDeactivated();

			for (int i = 0; i < statItemList.Count; i++)
			{
				Destroy(statItemList[i].gameObject);
			}

			statItemList.Clear();
			
			tutorialCloseHeroPanel.Fire();
		}

		/// <summary>
		/// Only stores the hero; nothing is displayed until the next OnActivated.
		/// </summary>
		public void Init(UserHeroVO vo)
		{
			this.vo = vo;
		}
	}
}
