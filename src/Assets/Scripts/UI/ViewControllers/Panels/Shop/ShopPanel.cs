/*
 * Builds the shop tab's contents once on injection. It creates one item per purchasable crate and
 * one per normal pack, keyed by product Id, and shows the VIP title and button when any pack is a
 * subscription. Crate clicks lead to a direct purchase or an info popup, and consumable pack
 * clicks go to the product shop manager. The purchase result either shows an error or plays a
 * premium resource animation from the pack's position. VIP icons follow the VIP signal, which is
 * subscribed in Init and removed, along with all items, in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UI.ViewControllers;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Zendenor;

namespace BriroTia
{
    public class ShopPanel : MonoBehaviour
    {
        [Inject] private GameDataModel gameDataModel;
        [Inject] private PlayerModel playerModel;
        [Inject] private GlobalResourcesManager globalResourcesManager;
        [Inject] private IProductShopManager productShopManager;
        [Inject] private UISignal.HidePopupSignal hidePopupSignal;
        [Inject] private ShowCrateInfoPopupCommand showCrateInfoPopupCommand;
        [Inject] private ShowSubscriptionPanelCommand showSubscriptionPanelCommand;
        [Inject] private PurchaseCrateCommand purchaseCrateCommand;
        [Inject] private UISignal.SetVIPModeSignal setVIPModeSignal = null;
        [Inject] private UISignal.DisplayMessageSignal displayMessageSignal;
        [Inject] private UISignal.SelectTabSignal selectTabSignalTrigger;

        [Inject] private CrateInfoItem.Factory crateInfoItemFactory;
        [Inject] private BoosterInfoItem.Factory boosterInfoItemFactory;
        [Inject] private PackInfoItem.Factory packInfoItemFactory;
        [Inject] private IAnalyticsManager analyticsManager;

        [Inject] public ModelSignal.DisplayCollectedResourcesSignal displayCollectedResourcesSignal;

        [SerializeField] private ScrollRect scrollRect;
        [SerializeField] private GameObject freeCrateVIPIcon;
        [SerializeField] private GameObject adsCrateVIPIcon;
        [SerializeField] private GameObject vipButton;
        [SerializeField] private GameObject vipTitle;
        [Header("Containers")]
        [SerializeField] private Transform cratesContainer;
        [SerializeField] private Transform packsContainer;

        private List<CrateInfoItem> cratesInfoItemList = new List<CrateInfoItem>();
        private Dictionary<int, BoosterInfoItem> boostersInfoItemDict = new Dictionary<int, BoosterInfoItem>();
        private Dictionary<string, PackInfoItem> packsInfoItemDict = new Dictionary<string, PackInfoItem>();

        [Inject]
        private void Init()
        {
            List<CrateVO> crates = gameDataModel.CrateModel.GetPurchasable();

            foreach (CrateVO crate in crates)
            {
                CrateInfoItem c = crateInfoItemFactory.Create();
                c.gameObject.transform.SetParent(cratesContainer, false);
                c.Init(crate);
                c.Click += OpenCrate;

                cratesInfoItemList.Add(c);
            }

            IDictionary<string, ProductVO> products = productShopManager.ProductList;

            vipTitle.SetActive(false);
            vipButton.SetActive(false);

            foreach (PackVO pack in gameDataModel.ShopData.Packs)
            {
                if (pack.PurchaseType == PurchaseType.Normal)
                {
                    // Single throws unless exactly one product has the pack's Id, so each normal
                    // pack needs exactly one matching store product.
                    KeyValuePair<string, ProductVO> product = products.Single(o => o.Key == pack.Id);
                    PackInfoItem p = packInfoItemFactory.Create();
                    p.gameObject.transform.SetParent(packsContainer, false);
                    p.Init(product.Value, transform);
                    p.Click += PurchasePack;
                    packsInfoItemDict.Add(product.Key, p);
                }

                // Any subscription pack reveals the VIP title and button. Both start hidden, so a
                // shop without a subscription pack keeps them off.
                if (pack.PurchaseType == PurchaseType.Subscription)
                {
                    vipTitle.SetActive(true);
                    vipButton.SetActive(true);
                }
            }

            // Applies the current VIP state before subscribing, so the icons are correct before
            // the first signal arrives.
            UpdateVIPIcon(playerModel.IsVIP());
            setVIPModeSignal += UpdateVIPIcon;
        }

        public void PurchaseVIP()
        {
            showSubscriptionPanelCommand.Fire();
        }

        /// <summary>
        /// Tweens the scroll over 0.3 s to normalized 0 (bottom) when scrollToPacks is set, or 1
        /// (top) otherwise, then switches to the Shop tab.
        /// </summary>
        public void OnShowShop(Ref<bool> scrollToPacks)
        {
            scrollRect.DOVerticalNormalizedPosition(scrollToPacks ? 0 : 1, 0.3f);
            selectTabSignalTrigger.Fire(TabName.Shop);
        }

        private void OnDestroy()
        {
            Clean();
            setVIPModeSignal -= UpdateVIPIcon;
        }

        private void UpdateVIPIcon(Ref<bool> isActive)
        {
            freeCrateVIPIcon.SetActive(isActive);
            adsCrateVIPIcon.SetActive(isActive);
        }

        /// <summary>
        /// Unhooks each item's click handler before destroying its object, then empties all three
        /// collections.
        /// </summary>
        private void Clean()
        {
            foreach (CrateInfoItem c in cratesInfoItemList)
            {
                c.Click -= OpenCrate;
                Destroy(c.gameObject);
            }

            foreach (KeyValuePair<int, BoosterInfoItem> b in boostersInfoItemDict)
            {
                b.Value.OnClick -= DisplayComingSoonAlert;
                Destroy(b.Value.gameObject);
            }

            foreach (KeyValuePair<string, PackInfoItem> p in packsInfoItemDict)
            {
                p.Value.Click -= PurchasePack;
                Destroy(p.Value.gameObject);
            }

            cratesInfoItemList.Clear();
            boostersInfoItemDict.Clear();
            packsInfoItemDict.Clear();
        }

        /// <summary>
        /// Crates with zero premium cost are bought immediately; any crate with a premium cost goes
        /// through the info popup with mode NormalCrate instead.
        /// </summary>
        private void OpenCrate(CrateVO vo)
        {
            if (vo.Cost.Get(ResourceType.Premium) == 0)
            {
                purchaseCrateCommand.Fire(new PurchaseCrateServiceRequestVO(vo.Id));
            }
            else
            {
                showCrateInfoPopupCommand.Fire(vo, -1, CrateInfoMode.NormalCrate);
            }
        }

        /// <summary>
        /// Only consumable products are purchased here; other product types are ignored.
        /// </summary>
        private void PurchasePack(ProductVO vo)
        {
            if (vo.ProductType == ProductVO.Type.Consumable)
            {
                productShopManager.Purchase(vo.Id, OnPurchaseResult);
            }
        }

        private void OnPurchaseResult(ProductPurchaseResultVO result)
        {
            if (!result.Success)
            {
                displayMessageSignal.Fire(result.Message, MessageType.Negative);
                return;
            }

            // The result's ProductId must be a key added in Init, which is the pack Id; otherwise
            // the dictionary indexer throws.
            PackInfoItem packInfoItem = packsInfoItemDict[result.ProductId];
            displayCollectedResourcesSignal.Fire(ResourceType.Premium, packInfoItem.transform.position);
        }

        private void DisplayComingSoonAlert()
        {
            displayMessageSignal.Fire("RC_NEGATIVE_ALERT_034".ToLocalizedString(), MessageType.Negative);
        }

        /// <summary>
        /// Shows the panel only for the Shop tab and calls SetActive only when the state differs.
        /// The open event is logged each time the Shop tab is selected.
        /// </summary>
        public void OnSelectTab(Ref<TabName> index)
        {
            bool isActive = (TabName) index == TabName.Shop;
            if (gameObject.activeSelf != isActive)
            {
                gameObject.SetActive(isActive);
            }
            if (isActive)
            {
                analyticsManager.LogEvent("Open_Shop");
            }
        }
    }
}
