/*
 * Speed-up prompt. Init converts the remaining build time into a gem price and remembers the
 * structure; SpeedUp sends the upgrade claim for that structure with the flag set to true and
 * hides the popup.
 */
using System;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class SpeedUpStructureSmallContent : BasePopupContent
	{
		[SerializeField]
		private PriceComponent priceComponent;

		[Inject]
		private GemsCalculator gemsCalculator;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		[Inject]
		private ClaimMothershipStructureUpgradeCommand claimMothershipStructureUpgradeCommand;

		[Inject]
		private GameManager gameManager;

		private int structureId;

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void Init(int remainingTime, int structureId)
		{
			this.structureId = structureId;
			ResourcesVO resourcesVO = new ResourcesVO();
			// The price holds only premium currency, equal to the gems computed from the remaining
			// time.
			resourcesVO.Increase(ResourceType.Premium, gemsCalculator.TimeToGems(remainingTime));
			priceComponent.SetPrice(resourcesVO);
		}

		public void SpeedUp()
		{
			claimMothershipStructureUpgradeCommand.Fire(new ClaimMothershipUpgradeServiceRequestVO(structureId, true));
			hidePopupSignal.Fire(Popup.Small);
		}
	}
}
