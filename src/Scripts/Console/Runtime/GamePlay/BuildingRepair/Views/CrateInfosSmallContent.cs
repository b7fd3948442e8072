/*
 * Fills a small crate popup with the crate's reward ranges, rarity counts, open cost or timer, and
 * wires its single action button by crate kind and info mode. Init must run first: it stores the
 * crate and slot, computes openCost, and calls InitButton, which clears old listeners and then
 * adds one handler for each of the three known modes. A crate in a player slot is priced in gems
 * for its opening time, while the free slot index keeps the crate's own cost. The ads flow runs
 * OnWatchAds, then OnAdsCallback, which reopens the popup in OpenAds mode so OnGetAdsReward can
 * claim the reward. Speed-up runs OnSpeedUp, then OnAdsSpeedUpCallback, then UpdateSpeedUp, which
 * reopens the popup in NormalCrate mode.
 */
using Zendenor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class CrateInfosSmallContent : BasePopupContent
	{
		public override Popup Type { get { return Popup.Small; } }

		[Inject]
		GameDataModel gameDataModel;
		[Inject]
		HeroModel heroModel;
		[Inject]
		PlayerModel playerModel;
		[Inject]
		ServerModel serverModel;
		[Inject]
		MothershipModel mothershipModel;
		[Inject]
		GlobalResourcesManager globalResourcesManager;
		[Inject]
		ResourcesModel<ResourcesVO> resourcesModel;
		[Inject]
		PurchaseCrateCommand purchaseCrateCommand;
		[Inject]
		OpenRewardCommand openRewardCommand;
		[Inject]
		SpeedUpCrateOpeningCommand speedUpCrateOpeningCommand;
		[Inject]
		UISignal.UpdateSpeedUpSignal updateSpeedUpSignal;
		[Inject]
		ShowPurchaseHCSmallCommand showPurchaseHCSmallCommand;
		[Inject]
		GemsCalculator gemsCalculator;
		[Inject]
		GetShopOfferCommand getShopOfferCommand;
		[Inject]
		ShowCrateInfoPopupCommand showCrateInfoPopupCommand;

		[SerializeField]
		RectTransform CrateRectTransform;
		[SerializeField]
		RagnaUIText rareLabel;
		[SerializeField]
		GameObject infoContainer;
		[SerializeField]
		GameObject rareBox;
		[SerializeField]
		GameObject sc1ValueContainer;
		[SerializeField]
		GameObject sc2ValueContainer;
		[SerializeField]
		GameObject cardCountContainer;
		[SerializeField]
		GameObject gemCountContainer;
		[SerializeField]
		RagnaUIText gemCountLabel;
		[SerializeField]
		GameObject countainLabelContainer;
		[SerializeField]
		GameObject countainBoxContainer;
		[SerializeField]
		RagnaUIText epicLabel;
		[SerializeField]
		GameObject epicBox;
		[SerializeField]
		RagnaUIText timerLabel;
		[SerializeField]
		RagnaUIText leagueNameLabel;
		[SerializeField]
		GameObject timerCrate;
		[SerializeField]
		RagnaUIText timerCrateLabel;
		[SerializeField]
		RagnaUIText buttonText;
		[SerializeField]
		Image buttonIcon;
		[SerializeField]
		RagnaUIText adsText;
		[SerializeField]
		RawImage CrateIcon;
		[SerializeField]
		RawImage adsCrateIcon;
		[SerializeField]
		PriceComponent priceComponent;
		[SerializeField]
		RagnaUIText sc1ValueLabel;
		[SerializeField]
		RagnaUIText sc2ValueLabel;
		[SerializeField]
		RagnaUIText cardsCountLabel;		
		[SerializeField]
		GameObject timerGroup;
		[SerializeField]
		GameObject priceGroup;
		[SerializeField]
		GameObject warningGroup;
		[SerializeField]
		GameObject adsCrateContainer;
		[SerializeField]
		GameObject normalCrateContainer;
		[SerializeField]
		GameObject bonusCrateVIPIcon;
		[Inject]
		IAdsManager adsManager;
		[Inject]
		GetAdsRewardCommand getAdsRewardCommand;
		[Inject]
		GetBonusCrateCommand getBonusCrateCommand;
		[Inject]
		UISignal.HidePopupSignal hidePopupSignal;

		[SerializeField]
		Button button;
		[SerializeField]
		Button speedUpButton;
		[SerializeField]
		RagnaUIText speedUpText;
		[SerializeField]
		GameObject dissmissBlocker;
		[SerializeField]
		GameObject adsLogo;
		
		/// <summary>
		/// Crate shown by the popup, set in Init and read by OnOpen, the ads callbacks and
		/// OnGetAdsReward.
		/// </summary>
		CrateVO vo;
		/// <summary>
		/// Constants.FREE_SLOT_INDEX means the crate is not in a player slot, and OnOpen, OnSpeedUp
		/// and Init all branch on it.
		/// </summary>
		int slotIndex;
		/// <summary>
		/// Stays null for the free slot index, which sends the status block in Init to its
		/// price-only branch.
		/// </summary>
		RewardVO rewardVO;
		/// <summary>
		/// Time that is priced in gems. The status block in Init uses its own local of the same
		/// name, so only the not-started branch writes this field back to 0.
		/// </summary>
		int remainingTime;
		/// <summary>
		/// OnDeactivated destroys the GameObject of each entry here and then empties the list.
		/// </summary>
		List<RewardItem> rewardItemList = new List<RewardItem>();
		/// <summary>
		/// Result of playerModel.IsAnotherRewardOpening for this slot. When it is set, the full
		/// OpenTime is priced, the warning group shows, and the price stays visible even though
		/// this crate's opening has not started.
		/// </summary>
		bool isAnotherRewardOpening;
		/// <summary>
		/// Checked by OnOpen and sent to the gem purchase prompt when the player cannot afford it.
		/// </summary>
		ResourcesVO openCost;
		
		/// <summary>
		/// crateInfoMode only matters for the ads and bonus crates; every other crate is wired in
		/// NormalCrate mode.
		/// </summary>
		public void Init(CrateVO vo, int slotIndex, CrateInfoMode crateInfoMode)
		{
			this.vo = vo;
			this.slotIndex = slotIndex;

			dissmissBlocker.SetActive(false);
			adsLogo.gameObject.SetActive(true);

			// Default for the free slot index; a slotted crate replaces it below.
			openCost = vo.Cost;
			if (slotIndex != Constants.FREE_SLOT_INDEX)
			{
				rewardVO = playerModel.GetRewardAtIndex(slotIndex);
				isAnotherRewardOpening = playerModel.IsAnotherRewardOpening(slotIndex,
				 	serverModel.UTCTime.Value);
				// A fresh ResourcesVO, so the slotted price holds only the time-based premium gems
				// and not the crate's cost.
				openCost = new ResourcesVO();
				// While another reward is opening, the reward data's full OpenTime is priced
				// instead of the time left until EndOpeningTime.
				if (isAnotherRewardOpening)
				{
					remainingTime = rewardVO.RewardData.OpenTime;
				}
				else
				{
					// For example, EndOpeningTime 1000 at UTCTime 400 gives 600, which TimeToGems
					// turns into the premium amount.
					remainingTime = rewardVO.EndOpeningTime - serverModel.UTCTime.Value;
				}
				openCost.Increase(ResourceType.Premium, gemsCalculator.TimeToGems(remainingTime));
				warningGroup.SetActive(isAnotherRewardOpening && slotIndex != Constants.FREE_SLOT_INDEX);
			}
			else
			{
				rewardVO = null;
				warningGroup.SetActive(false);
			}

			infoContainer.SetActive(true);

			// Restores the normal layout, because SetUpOpenMode hides it and shows the ads
			// container.
			adsCrateContainer.SetActive(false);
			normalCrateContainer.SetActive(true);
			CrateIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(vo.IconId);
			leagueNameLabel.text = gameDataModel.LeagueModel.Get(vo.LeagueId).DisplayName.ToLocalizedString();
			// Each reward list holds a minimum and a maximum. Equal bounds show one formatted
			// number, different bounds show both joined by a dash, and any other length shows "0".
			if (vo.SC1Reward.Count == 2)
			{
				if (vo.SC1Reward[0] == vo.SC1Reward[1])
				{
					sc1ValueLabel.text = vo.SC1Reward[0].ToFormattedPrice();
				}
				else
				{
					sc1ValueLabel.text = vo.SC1Reward[0].ToFormattedPrice() + "-" + vo.SC1Reward[1].ToFormattedPrice();
				}
			}
			else
			{
				sc1ValueLabel.text = "0";
			}
			
			if (vo.SC2Reward.Count == 2)
			{
				if (vo.SC2Reward[0] == vo.SC2Reward[1])
				{
					sc2ValueLabel.text = vo.SC2Reward[0].ToFormattedPrice();
				}
				else
				{
					sc2ValueLabel.text = vo.SC2Reward[0].ToFormattedPrice() + "-" + vo.SC2Reward[1].ToFormattedPrice();
				}
			}
			else
			{
				sc2ValueLabel.text = "0";
			}

			// Unlike the two currencies, the gem row is hidden entirely unless a two-value range
			// exists.
			if (vo.HCReward.Count == 2)
			{
				gemCountContainer.SetActive(true);
				if (vo.HCReward[0] == vo.HCReward[1])
				{
					gemCountLabel.text = vo.HCReward[0].ToFormattedPrice();
				}
				else
				{
					gemCountLabel.text = vo.HCReward[0].ToFormattedPrice() + "-" + vo.HCReward[1].ToFormattedPrice();
				}
			} else 
			{
				gemCountContainer.SetActive(false);
			}

			// Rarities holds the base divisors for rare and epic.
			int totalHeroes = vo.TotalTokens;
			int chanceR = vo.Rarities[0];
			int chanceE = vo.Rarities[1];
			// Each forced hero with an id above 0 adds TotalTokens to the divisor of its rarity.
			// For example, with 20 tokens and a rare divisor of 10, the count is 20/10 = 2, but
			// one forced rare hero makes it 20/30 = 0 and hides the rare box. Ids of 0 or below
			// skip heroModel.Get because of the short-circuit.
			foreach (int hero in vo.ForcedHeroes) {
				if (hero>0 && heroModel.Get(hero).Rarity == HeroRarity.Rare) {
					chanceR += vo.TotalTokens;
				}
				if (hero>0 && heroModel.Get(hero).Rarity == HeroRarity.Epic) {
					chanceE += vo.TotalTokens;
				}
			}

			// The rarity slot of the format is filled with an empty string, so this line shows the
			// plain card total.
			cardsCountLabel.text = string.Format("RC_GENERAL_PANEL_233".ToLocalizedString(), totalHeroes.ToFormattedPrice(), string.Empty);
			// A divisor of zero or less gives 0 instead of dividing. Integer division drops the
			// remainder.
			int rareCount = chanceR>0 ? totalHeroes/chanceR : 0;
			rareBox.SetActive(rareCount > 0);
			if (rareBox.activeSelf) {
				rareLabel.text = string.Format("RC_GENERAL_PANEL_233".ToLocalizedString(), rareCount.ToFormattedPrice(),"RC_HERO_RARITY_002".ToLocalizedString()); 
			}
			int epicCount = chanceE > 0 ? totalHeroes / chanceE : 0;
			epicBox.SetActive(epicCount > 0);
			if (epicBox.activeSelf)
			{
				epicLabel.text = string.Format("RC_GENERAL_PANEL_233".ToLocalizedString(), epicCount .ToFormattedPrice(), "RC_HERO_RARITY_003".ToLocalizedString());
			}

			// The contents label only shows when at least one rarity box does.
			countainLabelContainer.gameObject.SetActive(rareBox.activeSelf || epicBox.activeSelf);

			// Status block: the price shows once opening has started or another reward is opening.
			// Otherwise the crate's own open time shows.
			if (rewardVO != null)
			{
				if (rewardVO.OpenStarted || isAnotherRewardOpening)
				{
					int remainingTime = rewardVO.EndOpeningTime - serverModel.UTCTime.Value;
					// The speed-up text depends on whether the time left is at most
					// SpeedUpRewardTimeReduction.
					if (rewardVO.OpenStarted && adsManager.IsRewardedVideoAdsAvailable())
					{
						if (remainingTime <= gameDataModel.GameConfigs.SpeedUpRewardTimeReduction)
						{
							speedUpText.text = "RC_GENERAL_BUTTON_064".ToLocalizedString();
						}
						else
						{
							speedUpText.text = "RC_GENERAL_BUTTON_065".ToLocalizedString();
						}
					}

					// The countdown only shows for this crate's own started opening, and speed-up
					// also needs a rewarded ad to be available.
					timerCrate.SetActive(rewardVO.OpenStarted);
					speedUpButton.gameObject.SetActive(rewardVO.OpenStarted && adsManager.IsRewardedVideoAdsAvailable());
					timerCrateLabel.text = remainingTime.ToTimeString();
					timerGroup.SetActive(false);
					priceGroup.SetActive(true);
				}
				else
				{
					// Not started and nothing else opening, so the open-time group replaces the
					// price.
					remainingTime = 0;
					timerGroup.SetActive(true);
					priceGroup.SetActive(false);
					speedUpButton.gameObject.SetActive(false);
					timerCrate.SetActive(false);
				}
			}
			else
			{
				// Free slot index: price only, with no timer and no speed-up.
				timerGroup.SetActive(false);
				priceGroup.SetActive(true);
				speedUpButton.gameObject.SetActive(false);
				timerCrate.SetActive(false);
			}

			UpdateVIPIcon();
			// The free crate shows only a text button and takes NormalCrate mode, so the button
			// calls OnOpen.
			if (vo.Id == gameDataModel.GameConfigs.FreeCrateId)
			{
				buttonText.text = "RC_GENERAL_BUTTON_029".ToLocalizedString();
				buttonText.gameObject.SetActive(true);
				buttonIcon.gameObject.SetActive(false);
				timerGroup.gameObject.SetActive(false);
				priceComponent.gameObject.SetActive(false);
				InitButton(CrateInfoMode.NormalCrate);
			}
			else if (vo.Id == gameDataModel.GameConfigs.AdsCrateId || vo.Id == gameDataModel.GameConfigs.BonusCrateId)
			{
				buttonText.text = "RC_GENERAL_BUTTON_034".ToLocalizedString();
				buttonText.gameObject.SetActive(true);
				buttonIcon.gameObject.SetActive(true);

				timerGroup.gameObject.SetActive(false);
				priceComponent.gameObject.SetActive(false);
				InitButton(crateInfoMode);
			}
			else
			{
				// Other crates show openCost and the full OpenTime. The status block has already
				// chosen which of these two groups is visible.
				priceComponent.SetPrice(openCost, false);
				timerLabel.text = vo.OpenTime.ToTimeString();
				buttonText.gameObject.SetActive(false);
				buttonIcon.gameObject.SetActive(false);

				InitButton(CrateInfoMode.NormalCrate);
			}
		}

		/// <summary>
		/// Removes the tracked reward item objects so the next activation starts with an empty
		/// list.
		/// </summary>
		public override void OnDeactivated()
		{
			base.OnDeactivated();
			for (int i = 0; i < rewardItemList.Count; i++)
			{
				Destroy(rewardItemList[i].gameObject);
			}
			rewardItemList.Clear();
		}

		/// <summary>
		/// Only works for slotted crates. Audio stays muted and the button stays disabled behind
		/// dissmissBlocker until OnAdsSpeedUpCallback undoes both.
		/// </summary>
		public void OnSpeedUp()
		{
			if (slotIndex != Constants.FREE_SLOT_INDEX)
			{
				audioManager.MuteAudio();
				adsManager.ShowRewardedVideoAds(OnAdsSpeedUpCallback);
				speedUpButton.interactable = false;
				dissmissBlocker.SetActive(true);
			}
		}

		/// <summary>
		/// A slotted crate opens its reward if openCost is affordable. At the free slot index, the
		/// free crate fires the shop offer command and any other crate is bought. Whenever the
		/// player cannot afford it, the gem purchase prompt gets openCost.
		/// </summary>
		public void OnOpen()
		{
			if (slotIndex != Constants.FREE_SLOT_INDEX)
			{
				if (resourcesModel.HasEnoughResources(openCost))
				{
					openRewardCommand.Fire(new OpenRewardServiceRequestVO(slotIndex, vo));
				}
				else
				{
					showPurchaseHCSmallCommand.Fire(openCost);
				}
			}
			else
			{
				if (vo.Id == gameDataModel.GameConfigs.FreeCrateId)
				{
					getShopOfferCommand.Fire(null);
				}
				else
				{
					if (resourcesModel.HasEnoughResources(openCost))
					{
						purchaseCrateCommand.Fire(new PurchaseCrateServiceRequestVO(vo.Id));
					}
					else
					{
						showPurchaseHCSmallCommand.Fire(openCost);
					}
				}
			}
		}

		void UpdateVIPIcon()
		{
			//on this type of popup we have the same icon layout on normal and ads modes
			bonusCrateVIPIcon.SetActive(vo.Id == gameDataModel.GameConfigs.BonusCrateId &&
					playerModel.IsVIP());
		}

		/// <summary>
		/// RemoveAllListeners runs first, so repeated Init calls never stack handlers on the one
		/// button. A mode outside the three cases leaves the button visible with no handler.
		/// </summary>
		void InitButton(CrateInfoMode mode)
		{
			BadConnectionManager.Instance.UnityAdsHack = true;
			button.onClick.RemoveAllListeners();
			button.gameObject.SetActive(true);
			switch (mode)
			{
				case CrateInfoMode.ConfirmAds:
					SetUpConfirmMode();
					break;

				case CrateInfoMode.OpenAds:
					SetUpOpenMode();
					break;

				case CrateInfoMode.NormalCrate:
					SetUpNormalMode();
					break;
			}
		}

		/// <summary>
		/// The button starts the rewarded ad instead of opening the crate.
		/// </summary>
		void SetUpConfirmMode()
		{
			dissmissBlocker.SetActive(false);
			button.onClick.AddListener(OnWatchAds);
		}

		/// <summary>
		/// Swaps the normal crate view for the ads crate view, turns dissmissBlocker on and routes
		/// the button to OnGetAdsReward.
		/// </summary>
		void SetUpOpenMode()
		{
			dissmissBlocker.SetActive(true);
			infoContainer.SetActive(false);
			buttonIcon.gameObject.SetActive(true);
			normalCrateContainer.SetActive(false);

			adsLogo.gameObject.SetActive(false);

			button.onClick.AddListener(OnGetAdsReward);
			adsCrateContainer.SetActive(true);
			adsText.text = "RC_GENERAL_PANEL_174".ToLocalizedString();
			buttonText.text = "RC_GENERAL_BUTTON_029".ToLocalizedString();
			adsCrateIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(vo.IconId);
		}

		void SetUpNormalMode()
		{
			dissmissBlocker.SetActive(false);
			button.onClick.AddListener(OnOpen);
		}

		/// <summary>
		/// Clears the listeners and hides the button so the ad cannot be requested twice while it
		/// plays.
		/// </summary>
		void OnWatchAds()
		{
			
			button.onClick.RemoveAllListeners();
			audioManager.MuteAudio();
			adsManager.ShowRewardedVideoAds(OnAdsCallback);
			button.gameObject.SetActive(false);
		}

		/// <summary>
		/// Success reopens the popup through the command in OpenAds mode, and failure closes it.
		/// </summary>
		void OnAdsCallback(bool success)
		{
			audioManager.UnmuteAudio();
			if (success)
			{
				showCrateInfoPopupCommand.Fire(vo, slotIndex, CrateInfoMode.OpenAds);
			}
			else
			{
				hidePopupSignal.Fire(Popup.Small);
			}
		}

		/// <summary>
		/// UpdateSpeedUp is subscribed before the command fires so the update signal that follows
		/// is caught. The button and blocker are restored in both outcomes.
		/// </summary>
		void OnAdsSpeedUpCallback(bool success)
		{
			audioManager.UnmuteAudio();
			if (success)
			{
				updateSpeedUpSignal += UpdateSpeedUp;
				speedUpCrateOpeningCommand.Fire(new SpeedUpCrateOpeningRequestVO(slotIndex));
			}
			else
			{
				hidePopupSignal.Fire(Popup.Small);
			}
			speedUpButton.interactable = true;
			dissmissBlocker.SetActive(false);
		}

		/// <summary>
		/// Unsubscribes first so each successful ad handles only one update, then reopens the popup
		/// in NormalCrate mode.
		/// </summary>
		void UpdateSpeedUp()
		{
			updateSpeedUpSignal -= UpdateSpeedUp;
			showCrateInfoPopupCommand.Fire(vo, slotIndex, CrateInfoMode.NormalCrate);
		}

		/// <summary>
		/// The popup is hidden before the reward command fires. A crate id that is neither the ads
		/// nor the bonus crate fires nothing.
		/// </summary>
		void OnGetAdsReward()
		{
			dissmissBlocker.SetActive(false);
			hidePopupSignal.Fire(Popup.Small);

			if (vo.Id == gameDataModel.GameConfigs.AdsCrateId)
			{
				getAdsRewardCommand.Fire(new GetAdsRewardRequestVO());
			}
			else if (vo.Id == gameDataModel.GameConfigs.BonusCrateId)
			{
				getBonusCrateCommand.Fire(new GetBonusCrateRequestVO());
			}
		}
	}
}
