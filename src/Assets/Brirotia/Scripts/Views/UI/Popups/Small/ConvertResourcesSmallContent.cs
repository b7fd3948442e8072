/*
 * Offers to pay in premium currency for resources the player lacks. Init converts every positive
 * non-Premium amount of the given cost into a gem price, shows it on the button and picks the icon
 * and particles for the soft currency involved. A click either runs the caller's positive action
 * when the gems are affordable or opens the premium purchase flow for the shortfall; closing the
 * popup without clicking runs the negative action instead.
 */
namespace BriroTia
{
    using Zendenor;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public class ConvertResourcesSmallContent : BasePopupContent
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
        private RagnaUIText infosLabel;

        [SerializeField]
        private PriceComponent buttonPriceComponent;

        [SerializeField]
        private Image icon;

        [SerializeField]
        private Sprite[] currencySprites;

        [SerializeField]
        private GameObject[] currencyParticles;

        private System.Action positiveAction;
        private System.Action negativeAction;
        /// <summary>
        /// True from Init until the button is clicked; decides whether OnDeactivated runs
        /// negativeAction.
        /// </summary>
        private bool triggerNegativeAction;

        private ResourcesVO missingHC;

        public override Popup Type
        {
            get
            {
                return Popup.Small;
            }
        }

        public void Init(ResourcesVO vo, System.Action positiveAction, System.Action negativeAction)
        {
            this.positiveAction = positiveAction;
            this.negativeAction = negativeAction;
            this.triggerNegativeAction = true;

            missingHC = new ResourcesVO();
            ResourcesVO resourcesToConvert = new ResourcesVO();
           
            // Walks every type index below Count, skipping Premium because it is the currency
            // being paid; for example Soft1 500 with Premium 10 gives a gem cost of
            // ResourceToGems(500) and leaves Premium out.
            for (var i = 0; i < (int)ResourceType.Count; ++i)
            {
                var value = vo.Get((ResourceType)i);
                if (value > 0 && (ResourceType)i != ResourceType.Premium)
                {
                    missingHC.Increase(ResourceType.Premium, gemsCalculator.ResourceToGems(value));
                    resourcesToConvert.Set((ResourceType)i, value);
                }
            }

            // Soft1 takes precedence: when it is positive its amount and label are shown,
            // otherwise Soft2's, even if that is zero.
            var amount = resourcesToConvert.Get(ResourceType.Soft1) > 0 ? resourcesToConvert.Get(ResourceType.Soft1) : resourcesToConvert.Get(ResourceType.Soft2);
            var remainSoft = resourcesToConvert.Get(ResourceType.Soft1) > 0 ? 
                "RC_GENERAL_UI_005".ToLocalizedString() : 
                "RC_GENERAL_UI_006".ToLocalizedString();

            infosLabel.text = string.Format("RC_GENERAL_PANEL_175".ToLocalizedString(), amount.ToFormattedPrice(), remainSoft);
            buttonPriceComponent.SetPrice(missingHC);

            // Index 0 for Soft1 and 1 otherwise selects both the sprite and the particle object,
            // so both arrays need at least two entries.
            var spriteIndex = resourcesToConvert.Get(ResourceType.Soft1) > 0 ? 0 : 1;
            icon.sprite = this.currencySprites[spriteIndex];
            
            for (var i=0; i < currencyParticles.Length; ++i)
            {
                currencyParticles[i].SetActive(false);
            }

            currencyParticles[spriteIndex].SetActive(true);
        }

        public void OnClick()
        {
            // Cleared even when the player cannot pay, so closing after the purchase offer does
            // not also run negativeAction.
            this.triggerNegativeAction = false;
            if (resourcesModel.HasEnoughResources(missingHC))
            {
                positiveAction();
                hidePopupSignal.Fire(Popup.Small);
                blockScreenSignal.Fire(true);
            }
            else
            {
                // Asks only for the difference between the gem cost and what the player holds.
                showPurchaseHCSmallCommand.Fire(missingHC - resourcesModel.Resources.Value);
            }
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            if(triggerNegativeAction)
            {
                negativeAction();
            }

            // Released after closing so the popup keeps no reference to the caller's callbacks
            // until the next Init.
            positiveAction = null;
            negativeAction = null;
        }
    }
}
