/*
 * Shows one day of the daily reward list and claims it on click. Init compares the item's
 * SortOrder with the player's DailyRewardCount to pick one of three looks (claimed, today's
 * claimable day, or a future day) and shows only the reward kinds whose amount is above zero.
 * OnClick fires the collect animations for those same rewards, then the claim command, then hides
 * the popup. The nested Pool toggles the GameObject's active state as items are spawned and
 * despawned.
 */
using Zendenor;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class DailyRewardListItem : MonoBehaviour
	{
		/// <summary>
		/// Set by Init and read again by OnClick, so Init must run before the item can be clicked.
		/// </summary>
		public DailyRewardVO VO { get; private set; }

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;
		[Header("SC1")]
		[SerializeField]
		private GameObject sc1Container;
		[SerializeField]
		private RagnaUIText sc1AmountLabel;
		[SerializeField]
		private GameObject checkedSC1Image;
		[Header("SC2")]
		[SerializeField]
		private GameObject sc2Container;
		[SerializeField]
		private RagnaUIText sc2AmountLabel;
		[SerializeField]
		private GameObject checkedSC2Image;
		[Header("HC")]
		[SerializeField]
		private GameObject HCContainer;
		[SerializeField]
		private RagnaUIText HCAmountLabel;
		[SerializeField]
		private GameObject checkedHCImage;
		[Header("Hero")]
		[SerializeField]
		private RawImage heroImage;
		[SerializeField]
		private RagnaUIText heroQuantityText;
		[SerializeField]
		private GameObject HeroContainer;
		[SerializeField]
		private GameObject checkedHeroImage;
		[Header("Others")]
		[SerializeField]
		private RagnaUIText dayText;
		[SerializeField]
		private GameObject claimedButton;
		[SerializeField]
		private GameObject toClaimButton;
		[SerializeField]
		private GameObject backgroundToClaim;
		[SerializeField]
		private GameObject background;

		/// <summary>
		/// Filled by Zenject through Constructor, not through the Inspector like the fields above.
		/// </summary>
		private ClaimDailyRewardCommand claimDailyRewardCommand;
		private PlayerModel playerModel;
		private GlobalResourcesManager globalResourcesManager;
		private HeroModel heroModel;
		private ModelSignal.DisplayCollectedResourcesSignal displayCollectedResourcesSignal;
		private ModelSignal.DisplayCollectedHeroTokenSignal displayCollectedHeroTokenSignal;

		[Inject]
		private void Constructor(ClaimDailyRewardCommand claimDailyRewardCommand, PlayerModel playerModel, GlobalResourcesManager globalResourcesManager, HeroModel heroModel, ModelSignal.DisplayCollectedResourcesSignal displayCollectedResourcesSignal, ModelSignal.DisplayCollectedHeroTokenSignal displayCollectedHeroTokenSignal)
		{
			this.claimDailyRewardCommand = claimDailyRewardCommand;
			this.playerModel = playerModel;
			this.globalResourcesManager = globalResourcesManager;
			this.heroModel = heroModel;
			this.displayCollectedResourcesSignal = displayCollectedResourcesSignal;
			this.displayCollectedHeroTokenSignal = displayCollectedHeroTokenSignal;
		}

		/// <summary>
		/// Rebuilds the whole view from the given VO each call, so a pooled item can be reused for
		/// another day without leftover state.
		/// </summary>
		public void Init(DailyRewardVO vo)
		{
			this.VO = vo;

			bool claimed = false;

			// With DailyRewardCount = 3, days with SortOrder 0–2 take this claimed branch, day 3
			// takes the final branch as the one to claim, and days 4 and up show their day label.
			if (vo.SortOrder < playerModel.DailyRewardCount)
			{
				dayText.gameObject.SetActive(false);
				toClaimButton.SetActive(false);
				claimedButton.SetActive(true);

				claimed = true;
				backgroundToClaim.SetActive(false);
				background.SetActive(true);
			}
			else if (vo.SortOrder > playerModel.DailyRewardCount)
			{
				claimedButton.SetActive(false);
				toClaimButton.SetActive(false);
				dayText.gameObject.SetActive(true);
				// The localized format string receives the SortOrder as its argument, so day 5 is
				// labelled with "5".
				dayText.text = string.Format("RC_GENERAL_PANEL_345".ToLocalizedString(), vo.SortOrder.ToString());
				backgroundToClaim.SetActive(false);
				background.SetActive(true);
			}
			else
			{
				claimedButton.SetActive(false);
				dayText.gameObject.SetActive(false);
				toClaimButton.SetActive(true);
				backgroundToClaim.SetActive(true);
				background.SetActive(false);
			}

			// Check marks appear on every reward kind only for claimed days. Containers that are
			// hidden below keep their check mark state but are not visible.
			checkedSC1Image.SetActive(claimed);
			checkedSC2Image.SetActive(claimed);
			checkedHCImage.SetActive(claimed);
			checkedHeroImage.SetActive(claimed);

			// The hero block is shown only when a hero count is set. The icon texture is looked up
			// through the hero's IconId rather than the reward id.
			if (this.VO.HeroRewardCount > 0)
			{
				var heroVO = heroModel.Get(vo.HeroRewardId);
				HeroContainer.SetActive(true);
				heroImage.texture = globalResourcesManager.GetResourceById<Texture2D>(heroVO.IconId);
				heroQuantityText.text = "x" + vo.HeroRewardCount;
			}
			else
			{
				HeroContainer.SetActive(false);
			}

			// Each currency container is shown only for a positive amount. A day can therefore
			// show any mix of the three currencies and the hero.
			if (this.VO.Reward.Get(ResourceType.Premium) > 0)
			{
				HCContainer.SetActive(true);
				HCAmountLabel.text = vo.Reward.Get(ResourceType.Premium).ToFormattedPrice();
			}
			else
			{
				HCContainer.SetActive(false);
			}

			if (this.VO.Reward.Get(ResourceType.Soft1) > 0)
			{
				sc1Container.SetActive(true);
				sc1AmountLabel.text = vo.Reward.Get(ResourceType.Soft1).ToFormattedPrice();
			}
			else
			{
				sc1Container.SetActive(false);
			}

			if (this.VO.Reward.Get(ResourceType.Soft2) > 0)
			{
				sc2Container.SetActive(true);
				sc2AmountLabel.text = vo.Reward.Get(ResourceType.Soft2).ToFormattedPrice();
			}
			else
			{
				sc2Container.SetActive(false);
			}
		}

		/// <summary>
		/// Zenject pool that activates items when spawned and deactivates them when returned, so
		/// despawned items leave the list view.
		/// </summary>
		public class Pool : MemoryPool<DailyRewardListItem>
		{
			protected override void OnSpawned(DailyRewardListItem item)
			{
				base.OnSpawned(item);
				item.gameObject.SetActive(true);
			}

			protected override void OnDespawned(DailyRewardListItem item)
			{
				base.OnDespawned(item);
				item.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// The collect signals fire from this item's position and only for reward kinds above zero,
		/// matching what Init displayed.
		/// </summary>
		public void OnClick()
		{
			if (this.VO.Reward.Get(ResourceType.Premium) > 0)
			{
				displayCollectedResourcesSignal.Fire(ResourceType.Premium, transform.position);
			}
			if (this.VO.Reward.Get(ResourceType.Soft1) > 0)
			{
				displayCollectedResourcesSignal.Fire(ResourceType.Soft1, transform.position);
			}
			if (this.VO.Reward.Get(ResourceType.Soft2) > 0)
			{
				displayCollectedResourcesSignal.Fire(ResourceType.Soft2, transform.position);
			}
			if (this.VO.HeroRewardCount > 0)
			{
				displayCollectedHeroTokenSignal.Fire(transform.position);
			}

			// The request carries no day or reward data.
			claimDailyRewardCommand.Fire(new ClaimDailyRewardRequestVO());

			// Closes the popup straight after the claim is fired, so the list is not refreshed in
			// place.
			hidePopupSignal.Fire(Popup.Panel);
		}
	}
}
