/*
 * Shows the first-time-offer pack. Init finds the one pack marked as a first-time offer, its store
 * product and its crate, then sets the reward rows and the price. A subscription to server time
 * redraws the countdown on every tick, but only after Init has stored the pack. OnClick buys the
 * pack by id, and only a failed purchase produces a message.
 */
using System;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class FirstTimeOfferPanelContent : BasePopupContent
    {
        [Inject]
        private Zendenor.IProductShopManager productShopManager { get; set; }

        [Inject]
        private GameDataModel               gameDataModel { get; set; }

        [Inject]
        private HeroModel                   heroModel { get; set; }

        [Inject]
        private ServerModel                 serverModel { get; set; }

        [Inject]
        private PlayerModel                 playerModel { get; set; }

        [Inject]
        private GlobalResourcesManager      resourcesManager { get; set; }

        [Inject]
        private UISignal.DisplayMessageSignal displayMessageSignal { get; set; }

        [SerializeField]
        private GameObject cardsContainer;

        [SerializeField]
        private RagnaUIText descriptionText;

        [SerializeField]
        private GameObject  sc1Container;

        [SerializeField]
        private GameObject sc2Container;

        [SerializeField]
        private GameObject hcContainer;

        [SerializeField]
        private RagnaUIText cardsLabel;

        [SerializeField]
        private RagnaUIText sc1Label;

        [SerializeField]
        private RagnaUIText sc2Label;

        [SerializeField]
        private RagnaUIText hcLabel;

        [SerializeField]
        private RagnaUIText priceLabel;

        [SerializeField]
        private Image crateImage;


        private PackVO firstTimeOfferVO;


        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }

        [Inject]
        private void InitOnInject()
        {
            // Every change of server time refreshes the countdown; AddTo ties the subscription's
            // disposal to this component.
            serverModel.UTCTime.Subscribe(_ => UpdateTime())
                    .AddTo(this);
        }

        private void UpdateTime()
        {
            // Before Init has run there is no pack, so ticks change nothing.
            if(firstTimeOfferVO != null)
            {
                UpdateDescription();
            }
        }

        private void UpdateDescription()
        {
            // Time left is the offer end time minus server now, e.g. 1000 and 400 give 600, which
            // is then formatted.
            int timeLeft = playerModel.FirstTimeOfferEndTime - serverModel.UTCTime.Value;
            descriptionText.text = string.Format("RC_GENERAL_PANEL_358".ToLocalizedString(), timeLeft.ToTimeString(false));
        }

        public void Init()
        {
            // LINQ Single throws unless exactly one pack has this purchase type.
            firstTimeOfferVO = gameDataModel.ShopData.Packs.Single(o => o.PurchaseType == PurchaseType.FirstTimeOffer);

            // Single throws if no product or several products have this key; the null check
            // further down covers only a null Value.
            Zendenor.ProductVO productVO = productShopManager.ProductList.Single(o => o.Key == firstTimeOfferVO.Id).Value;

            CrateVO crateVO = gameDataModel.CrateModel.Get(firstTimeOfferVO.CrateId);

            UpdateDescription();

            if(crateVO != null)
            {
                cardsContainer.SetActive(true);

                // For example, TotalTokens 10 gives "x10 " followed by the localized name of the
                // rarity with id 3.
                cardsLabel.text = "x" + crateVO.TotalTokens + " " + gameDataModel.RarityModel.Get(3).Name.ToLocalizedString();
            }
            else
            {
                cardsContainer.SetActive(false);
            }

            // A currency row appears only when its reward list has more than one entry, and it
            // then shows the first entry; a list with a single entry hides the row.
            if(crateVO != null && crateVO.SC1Reward.Count > 1)
            {
                sc1Container.SetActive(true);

                sc1Label.text = crateVO.SC1Reward[0].ToFormattedPrice();
            }
            else
            {
                sc1Container.SetActive(false);
            }

            if(crateVO != null && crateVO.SC2Reward.Count > 1)
            {
                sc2Container.SetActive(true);

                sc2Label.text = crateVO.SC2Reward[0].ToFormattedPrice();
            }
            else
            {
                sc2Container.SetActive(false);
            }

            if(crateVO != null && crateVO.HCReward.Count > 1)
            {
                hcContainer.SetActive(true);

                hcLabel.text = crateVO.HCReward[0].ToFormattedPrice();
            }
            else
            {
                hcContainer.SetActive(false);
            }

            if(productVO != null)
            {
                // The store's localized price is preferred, and the pack's own Price is the
                // fallback when there is no product.
                priceLabel.text = productVO.LocalizedCost;
            }
            else
            {
                priceLabel.text = firstTimeOfferVO.Price;
            }
        }

        public void OnClick()
        {
            // The pack is looked up again here rather than read from firstTimeOfferVO, so OnClick
            // does not depend on Init having run.
            PackVO packVO = gameDataModel.ShopData.Packs.Single(o => o.PurchaseType == PurchaseType.FirstTimeOffer);

            productShopManager.Purchase(packVO.Id, OnPurchaseResult);
        }

        private void OnPurchaseResult(Zendenor.ProductPurchaseResultVO result)
        {
            // Only a failure shows a message; success produces nothing in this class.
            if(!result.Success)
            {
                displayMessageSignal.Fire(result.Message, MessageType.Negative);
            }
        }
    }
}
