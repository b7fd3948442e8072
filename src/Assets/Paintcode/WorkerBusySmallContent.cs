/*
 * Busy-worker prompt. Init sums the missing resources and remaining time into one gem price and
 * describes what is missing. Clicking either runs the action, if the player has enough premium
 * currency, or asks to buy the shortfall. Closing without a click runs the negative callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class WorkerBusySmallContent : BasePopupContent
	{
		[Inject]
		private ResourcesModel<ResourcesVO> resourcesModel;

		[Inject]
		private GemsCalculator gemsCalculator;

		[Inject]
		private ShowPurchaseHCSmallCommand showPurchaseHCSmallCommand;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		[Inject]
		private UISignal.BlockScreenSignal blockScreenSignal;

		[SerializeField]
		private RagnaUIText descriptionLabel;

		[SerializeField]
		private PriceComponent buttonPriceComponent;

		[SerializeField]
		private Image resourcesIcon;

		[SerializeField]
		private Sprite[] currencySprites;

		private Action positiveAction;

		private Action negativeAction;

		private bool triggerNegativeAction;

		private ResourcesVO missingHC;

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void Init(int time, ResourcesVO vo, Action positiveAction, Action negativeAction)
		{
			this.positiveAction = positiveAction;
			this.negativeAction = negativeAction;
			triggerNegativeAction = true;
			missingHC = new ResourcesVO();
			ResourcesVO resourcesVO = new ResourcesVO();
			// Premium and zero amounts are skipped. Each other missing resource is converted to
			// gems and copied into resourcesVO for the text.
			for (int i = 0; i < (int)ResourceType.Count; i++)
			{
				int amount = vo.Get((ResourceType)i);
				if (amount > 0 && (ResourceType)i != ResourceType.Premium)
				{
					missingHC.Increase(ResourceType.Premium, gemsCalculator.ResourceToGems(amount));
					resourcesVO.Set((ResourceType)i, amount);
				}
			}
			missingHC.Increase(ResourceType.Premium, gemsCalculator.TimeToGems(time));
			string description = string.Empty;
			int soft1 = resourcesVO.Get(ResourceType.Soft1);
			int soft2 = resourcesVO.Get(ResourceType.Soft2);
			// Soft1 takes priority. With Soft1 at 0 and Soft2 at 500, the text shows 500 with the
			// second currency name and sprite index 1.
			if (soft1 > 0 || soft2 > 0)
			{
				int missingAmount = (soft1 <= 0) ? resourcesVO.Get(ResourceType.Soft2) : resourcesVO.Get(ResourceType.Soft1);
				string currencyName = (soft1 <= 0) ? "RC_GENERAL_UI_006".ToLocalizedString() : "RC_GENERAL_UI_005".ToLocalizedString();
				int spriteIndex = (soft1 <= 0) ? 1 : 0;
				resourcesIcon.sprite = currencySprites[spriteIndex];
				resourcesIcon.gameObject.SetActive(true);
				description = string.Format("RC_GENERAL_PANEL_268".ToLocalizedString(), missingAmount.ToFormattedPrice(), currencyName);
			}
			else
			{
				description = "RC_GENERAL_PANEL_266".ToLocalizedString();
				resourcesIcon.gameObject.SetActive(false);
			}
			descriptionLabel.text = description;
			buttonPriceComponent.SetPrice(missingHC);
		}

		public void OnClick()
		{
			// Cleared on any click, so the negative callback won't run on close even when the
			// player lacks the gems.
			triggerNegativeAction = false;
			if (resourcesModel.HasEnoughResources(missingHC))
			{
				positiveAction();
				hidePopupSignal.Fire(Popup.Small);
				blockScreenSignal.Fire(true);
			}
			else
			{
				// The shortfall is the gem price minus the player's current resources.
				showPurchaseHCSmallCommand.Fire(missingHC - resourcesModel.Resources.Value);
			}
		}

		public override void OnDeactivated()
		{
			base.OnDeactivated();
			if (triggerNegativeAction)
			{
				negativeAction();
			}
			positiveAction = null;
			negativeAction = null;
		}
	}
}
