/*
 * Shows a price as an amount and a resource icon. It can show a free label, and it can color the
 * amount by whether the player can afford it. SetPrice picks the amount and icon from the price's
 * resource slots. A subscription set up at injection recolors the label whenever the player's
 * resources change.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Zenject;


namespace BriroTia
{
    public class PriceComponent : MonoBehaviour
    {
        [Inject]
        public GlobalResourcesManager globalResourcesManager;

        [Inject]
        private ResourcesModel<ResourcesVO> resourcesModel;

        public RagnaUIText label;
        public Image Icon;
        private ResourcesVO price;
        private bool showNegative;

        /// <summary>
        /// Runs as an injection method, so the resource subscription is in place before SetPrice is
        /// called. AddTo ends it along with this GameObject.
        /// </summary>
        [Inject]
        private void Init()
        {
            resourcesModel.Resources
                .Subscribe(_ =>
                {
                    UpdateLabelColor();
                }).AddTo(this);
        }


        public void SetPrice(ResourcesVO price, bool signed = false, bool displayFree = false, bool showNegative = false)
        {
            this.price = price;
            this.showNegative = showNegative;
            int priceValue = 0;
            Sprite resourceIcon = null;
            // Every slot is scanned and the last non-zero one wins; its index chooses the icon.
            // For example, resources [0, 50, 0] give 50 with icon 1.
            for (var i = 0; i < price.Resources.Count; i++)
            {
                if (price.Resources[i] != 0)
                {
                    priceValue = price.Resources[i];
                    resourceIcon = globalResourcesManager.AssetResources.resourcesIcon[i];
                }
            }
            // When every slot is zero and displayFree is set, the localized free label replaces
            // the number and the icon is hidden. Without displayFree, a zero price shows as 0.
            if (priceValue == 0 && displayFree)
            {
                label.text = "RC_GENERAL_PANEL_072".ToLocalizedString();
                Icon.gameObject.SetActive(false);
            }
            else
            {
                Icon.gameObject.SetActive(true);
                if (signed)
                    label.text = priceValue.ToSignedString();
                else
                    label.text = priceValue.ToFormattedPrice();

                // If no slot was non-zero, the icon keeps whatever sprite it showed before.
                if (resourceIcon != null)
                    Icon.sprite = resourceIcon;
            }

            UpdateLabelColor();
        }


        private void UpdateLabelColor()
        {
            // Coloring happens only when showNegative is on. Because that field starts false, a
            // resource update that arrives before SetPrice never reads the unset price. The label
            // is white when affordable and red otherwise.
            if (showNegative && label != null)
                label.color = resourcesModel.HasEnoughResources(price) ? Color.white : Color.red;
        }
    }
}
