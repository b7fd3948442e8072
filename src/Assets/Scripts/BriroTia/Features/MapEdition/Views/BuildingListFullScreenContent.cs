/*
 * Slides a building picker in and out as a fullscreen popup and starts construction from it.
 * OnActivated resets the panel off screen, creates one button per unlocked building, and tweens
 * the panel and background in. OnDeactivated tweens them out and only then cleans up the buttons.
 * The menuTweener field holds the current slide, and each new slide first completes the previous
 * one. A click checks the lock and map limits; on success it slides the panel out before firing
 * construction and hiding the popup.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class BuildingListFullScreenContent : BasePopupContent
    {
        [Inject] private MothershipModel            mothershipModel;
        [Inject] private GameDataModel              gameDataModel;
        [Inject] private ResourcesModel<ResourcesVO> resourcesModel;
        [Inject] private MapView                    mapView;

        [Inject] private UISignal.DisplayMessageSignal displayMessageSignal;

        [Inject] private BuildingListItem.Factory  buildingListItemFactory;
        [Inject] private MapSignal.ConstructBuildingSignal constructBuildingSignal;
        [Inject] private UISignal.HidePopupSignal hidePopupSignal;

        [SerializeField] private ScrollRect     scrollRect;
        [SerializeField] private RectTransform  buildingListMenuTotal;
        [SerializeField] private Vector3        startingPositionBuildingListMenu;
        [SerializeField] private Vector3        endingPositionBuildingListMenu;
        [SerializeField] private Image          backgroundBuildingList;
        [SerializeField] private float          effectDuration = 0.3f;
        public RagnaUIText maxBuildingLabel;
        public Transform  buildingButtonsItemContainer;

        private DG.Tweening.Tweener menuTweener;
        /// <summary>
        /// Set while the panel slides out for a construction, so further button clicks are ignored
        /// until the construct signal has fired.
        /// </summary>
        private bool isMenuHidingOnContruction = false;
        public override Popup Type => Popup.Fullscreen;

        public override void OnActivated()
        {
            base.OnActivated();
            isMenuHidingOnContruction = false;
            // The background starts fully transparent and fades to opaque over effectDuration.
            backgroundBuildingList.color = new Color(backgroundBuildingList.color.r, backgroundBuildingList.color.g, backgroundBuildingList.color.b, 0);
            buildingListMenuTotal.anchoredPosition = startingPositionBuildingListMenu;
            maxBuildingLabel.text  = string.Format("RC_GENERAL_PANEL_023".ToLocalizedString(), mapView.NumberofTurretsAndTraps, mapView.MaxTurretsAllowed);
            // The label turns red once the turret and trap count reaches the allowed maximum.
            maxBuildingLabel.color = (mapView.NumberofTurretsAndTraps < mapView.MaxTurretsAllowed) ? Color.white : Color.red;
            scrollRect.horizontalNormalizedPosition = 0;
            // Jumps any running slide to its end before a new one starts, so two tweens never
            // drive the panel position at once.
            if (menuTweener != null)
            {
                menuTweener.Complete();
                menuTweener = null;
            }
            InitBuildingListPopup();
            menuTweener = buildingListMenuTotal.DOAnchorPos(endingPositionBuildingListMenu, effectDuration);
            backgroundBuildingList.DOFade(1, effectDuration);
        }

        public override void OnDeactivated()
        {
            if (menuTweener != null)
            {
                menuTweener.Complete();
                menuTweener = null;
            }

            backgroundBuildingList.DOFade(0, effectDuration);
            // Cleanup waits for the slide to finish, so the buttons stay visible while the panel
            // moves away.
            menuTweener = buildingListMenuTotal.DOAnchorPos(startingPositionBuildingListMenu, effectDuration).OnComplete(() => {
                base.OnDeactivated();
                CleanBuildingListPopup();
            });
        }

        public void Close()
        {
            if (menuTweener != null)
            {
                menuTweener.Complete();
                menuTweener = null;
            }

            // Close only slides the panel out and hides the popup; button cleanup is left to
            // OnDeactivated.
            menuTweener = buildingListMenuTotal.DOAnchorPos(startingPositionBuildingListMenu, effectDuration).OnComplete(() => {
                hidePopupSignal.Fire(Popup.None);
            });
        }

        private void InitBuildingListPopup()
        {
            var mothershipBuildingStructures = mothershipModel.Get(PerkType.UnlockBuilding);
            int i = 0;

            var buildingVOList = new List<BuildingVO>();
            foreach (var structure in mothershipBuildingStructures)
            {
                // The perk value of the structure's template is used as the building template id.
                var buildingTemplateVO = gameDataModel.BuildingModel.Get(structure.StructureTemplate.PerkValue);
                if (buildingTemplateVO.Type != BuildingType.MainBuilding && buildingTemplateVO.IsAvailable)
                {
                    // The lock state is stored on the template object itself.
                    buildingTemplateVO.IsLocked = mothershipModel.IsSubStructureLocked(structure.CurrentLevel.Id, structure.TemplateId);
                    // Picks the level entry given by the first perk value of the structure's
                    // current level.
                    buildingVOList.Add(buildingTemplateVO.Levels[structure.CurrentLevel.PerkValues[0]]);
                }
            }
            
            IComparer<BuildingVO> comparer = new BuildingModelOrderingClass();
            // Sorting happens before creation, so the button tags follow display order: the first
            // sorted building gets BuildingListItem_0.
            buildingVOList.Sort(comparer);

            foreach (var buildingVO in buildingVOList)
            {
                var buildingListItem = buildingListItemFactory.Create();
                buildingListItem.GetComponent<BriroTiaButton>().Tag = $"BuildingListItem_{i++}";
                buildingListItem.Init(buildingVO);
                // Each subscription is removed in CleanBuildingListPopup before its button is
                // destroyed.
                buildingListItem.Click += OnClickedButton;
                buildingListItem.transform.SetParent(buildingButtonsItemContainer, false);
            }
        }

        private void CleanBuildingListPopup()
        {
            if (buildingButtonsItemContainer.childCount > 0)
            {
                foreach (Transform child in buildingButtonsItemContainer)
                {
                    child.GetComponent<BuildingListItem>().Click -= OnClickedButton;
                    GameObject.Destroy(child.gameObject);
                }
            }
        }

        private void OnClickedButton(BuildingVO buildingVO)
        {
            if (!isMenuHidingOnContruction)
            {
                // The checks run in order: locked building, overall turret and trap maximum, then
                // the per-building limit. Only the first one that applies shows its message.
                bool isMaxBuildingReached = mapView.IsMaxBuildingreached();

                if (buildingVO.BuildingTemplate.IsLocked)
                {
                    displayMessageSignal.Fire("RC_NEGATIVE_ALERT_025".ToLocalizedString(), MessageType.Negative);
                }
                else if (isMaxBuildingReached)
                {
                    displayMessageSignal.Fire("RC_NEGATIVE_ALERT_039".ToLocalizedString(), MessageType.Negative);
                }
                else if (mapView.IsBuildingLimitReached(buildingVO))
                {
                    // Type is tested as flags, so a building that is both a trap and a turret
                    // shows both messages.
                    if ((buildingVO.Type & BuildingType.Trap) == BuildingType.Trap)
                        displayMessageSignal.Fire("RC_NEGATIVE_ALERT_049".ToLocalizedString(), MessageType.Negative);
                    if ((buildingVO.Type & BuildingType.Turret) == BuildingType.Turret)
                        displayMessageSignal.Fire("RC_NEGATIVE_ALERT_040".ToLocalizedString(), MessageType.Negative);
                }
                else
                {
                    isMenuHidingOnContruction = true;
                    if (menuTweener != null)
                    {
                        menuTweener.Complete();
                        menuTweener = null;
                    }
                    
                    // The construct signal fires only after the slide-out completes; then the
                    // popup is hidden and clicks are accepted again.
                    menuTweener = buildingListMenuTotal.DOAnchorPos(startingPositionBuildingListMenu, effectDuration).OnComplete(() => {
                        constructBuildingSignal.Fire(buildingVO);
                        hidePopupSignal.Fire(Popup.None);
                        isMenuHidingOnContruction = false;
                    });
                }
            }
        }
    }
}
