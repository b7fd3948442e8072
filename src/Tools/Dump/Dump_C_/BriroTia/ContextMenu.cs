/*
 * Runs the pop-up menu shown over a selected building in the Colony tab or a mothership structure
 * in the Home tab. Init wires button callbacks for the active tab. Each Show... request stores its
 * target, queues a matching Init... handler on OnHideCompleted, then hides the menu. When the hide
 * tween finishes, every button is switched off, construction mode is cleared and the queued
 * handler runs. That handler turns on the right buttons, sets the title and scales the menu back
 * in. Button clicks raise the public Action events for the owner, hide the menu and usually fire
 * the click signal.
 */
using DG.Tweening;
using System;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class ContextMenu : MonoBehaviour
    {
        [Inject] private PlayerModel playerModel;
        [Inject] private MothershipModel mothershipModel;
        [Inject] private ServerModel serverModel;
        [Inject] private GameDataModel gameDataModel;
        [Inject] private AudioManager audioManager;
        [Inject] private UISignal.ContextMenuOnClickSignal menuContextuelOnClickSignal;
        public Action<BuildingVO> OnInfoClick;
        public Action<BuildingSlot> OnHeroClick;
        public Action<MothershipStructureLevelVO> ShowStructures;
        public Action<MothershipStructureLevelVO> ShowSubStructures;
        public Action<MothershipStructureLevelVO> ShowBuildings;
        public Action<BuildingSlot> OnDestroyClick;
        public Action<BuildingSlot> OnValidatedConstructionClick;
        public Action<BuildingSlot> OnCancelledConstructionClick;
        public Action OnCanceledDestructionClick;
        public Action<MothershipStructureLevelVO> OnSpeedUpClick;

        [SerializeField] RagnaUIText TitleLabel;
        [SerializeField] private ContextMenuListItem infoButton;
        [SerializeField] private ContextMenuListItem heroButton;
        [SerializeField] private ContextMenuListItem destructionButton;
        [SerializeField] private ContextMenuListItem upgradeButton;
        [SerializeField] private ContextMenuListItem confirmationButton;
        [SerializeField] private ContextMenuListItem cancelButton;
        [SerializeField] private ContextMenuListItem speedUpButton;
        [SerializeField] private ContextMenuListItem armoryButton;
        [SerializeField] private ContextMenuListItem workshopButton;

        [SerializeField] private GameObject workshopButtonUpgrade;
        [SerializeField] private GameObject armoryButtonUpgrade;
        [SerializeField] float showAndHideEffectTime = 0.075f;


        /// <summary>
        /// Multicast hook run once by each finished hide tween; each Init... handler removes itself
        /// before doing its work, so it runs for one request only.
        /// </summary>
        Action OnHideCompleted;
        BuildingSlot currentBuildingSlot;
        private MothershipStructureLevelVO currentMothershipStructureLevelVO;
        RagnaUIText BuildingLevelLabel;
        bool isConstructionMode;

        Tweener showTweener;
        Tweener hideTweener;

        [Inject]
        void InitWithInjection()
        {
        }

        /// <summary>
        /// Must run before any Show... call: it scales the menu to zero so it starts hidden, and
        /// binds click handlers. Only Home and Colony bind anything; any other tab keeps whatever
        /// callbacks the buttons already had.
        /// </summary>
        public void Init(TabName currentTabName)
        {
            transform.localScale = Vector3.zero;
            showTweener = null;
            hideTweener = null;

            if (currentTabName == TabName.Home)
            {
                // In Home, info and upgrade open the same popup, and workshop and armory both open
                // the sub-structure view; which one is visible is chosen in
                // ActivateMothershipAssociatedButtons.
                infoButton.OnClick = ShowMothershipUpgradePopup;
                upgradeButton.OnClick = ShowMothershipUpgradePopup;
                workshopButton.OnClick = ShowMothershipSubStructures;
                armoryButton.OnClick = ShowMothershipSubStructures;
                speedUpButton.OnClick = SpeedUp;
            }
            else if (currentTabName == TabName.Colony)
            {
                infoButton.OnClick = ShowBuildingInfoPopup;
                heroButton.OnClick = ShowHeroInfoPopup;
                destructionButton.OnClick = ShowDestroyWarningPopup;
            }
        }

        /// <summary>
        /// A running hide is completed first so the two scale tweens don't overlap. Completing it
        /// also runs the hide's completion callback at once. A show already in progress is left
        /// alone rather than restarted.
        /// </summary>
        private void ShowMenu()
        {
            if (hideTweener != null)
            {
                hideTweener.Complete();
                hideTweener = null;
            }

            if (showTweener == null)
            {
                showTweener = transform.DOScale(1, showAndHideEffectTime).OnComplete(delegate {
                    showTweener = null;
                });
            }
        }

        /// <summary>
        /// Always goes through a tween of showAndHideEffectTime, even if the menu is already at
        /// scale zero. This is why the Show... methods can rely on OnHideCompleted firing. If a
        /// hide is already running, the new request simply waits for that one to finish.
        /// </summary>
        public void HideMenu()
        {
            if (showTweener != null)
            {
                showTweener.Complete();
                showTweener = null;
            }
            
            if (hideTweener == null)
            {
                hideTweener = transform.DOScale(0, showAndHideEffectTime).OnComplete(delegate {
                    hideTweener = null;
                    // Resetting every button here means each Init... handler starts from a menu
                    // with nothing visible and only enables what its target needs.
                    armoryButton.gameObject.SetActive(false);
                    workshopButton.gameObject.SetActive(false);
                    speedUpButton.gameObject.SetActive(false);
                    infoButton.gameObject.SetActive(false);
                    heroButton.gameObject.SetActive(false);
                    destructionButton.gameObject.SetActive(false);
                    confirmationButton.gameObject.SetActive(false);
                    cancelButton.gameObject.SetActive(false);
                    upgradeButton.gameObject.SetActive(false);
                    isConstructionMode = false;

                    // Handlers added before this point all run in this single completion,
                    // including any that were queued while the hide was in progress.
                    if (OnHideCompleted != null)
                    {
                        OnHideCompleted();
                    }
                });
            }
        }

        /// <summary>
        /// Storing the slot before HideMenu matters: InitBuildingInfos reads currentBuildingSlot
        /// only after the hide tween completes.
        /// </summary>
        public void ShowBuildingContextMenu(BuildingSlot buildingSlot)
        {
            currentBuildingSlot = buildingSlot;
            OnHideCompleted += InitBuildingInfos;

            HideMenu();
        }

        /// <summary>
        /// Clears the confirm and cancel callbacks so a later click on those buttons does nothing
        /// until InitConstructionConfirmationMenu binds them again.
        /// </summary>
        public void RemoveConfirmationsReference()
        {
            if (confirmationButton.OnClick != null)
            {
                confirmationButton.OnClick = null; 
            }

            if (cancelButton.OnClick != null)
            {
                cancelButton.OnClick = null;
            }
        }

        public void ShowConstructionConfirmation(BuildingSlot buildingSlot)
        {
            currentBuildingSlot = buildingSlot;
            OnHideCompleted += InitConstructionConfirmationMenu;

            HideMenu();
        }

        /// <summary>
        /// Has an effect only between InitConstructionConfirmationMenu and the end of the next
        /// hide, because every hide completion resets isConstructionMode.
        /// </summary>
        public void SetConfirmButtonOnConstruction(bool state)
        {
            if (isConstructionMode == true)
            {
                confirmationButton.gameObject.SetActive(state);
            }
        }

        void InitBuildingInfos()
        {
            OnHideCompleted -= InitBuildingInfos;

            // Skips showing if the slot has been cleared, for example by a click handler, before
            // the hide finished.
            if (currentBuildingSlot != null)
            {
                ActivateBuildingAssociatedButtons();
                // The title is the localized building name, a space, then the localized level
                // template formatted with the building level.
                TitleLabel.text = (currentBuildingSlot.BuildingVO.Name).ToLocalizedString() + " " + string.Format("RC_GENERAL_UI_002".ToLocalizedString(), currentBuildingSlot.BuildingVO.Level);
                ShowMenu();
            }
        }

        void InitConstructionConfirmationMenu()
        {
            OnHideCompleted -= InitConstructionConfirmationMenu;
            // Assigns with = rather than +=, so any earlier confirm or cancel binding is replaced,
            // not stacked.
            confirmationButton.OnClick = ValidateConstruction;
            cancelButton.OnClick = CancelConstruction;
            TitleLabel.text = (currentBuildingSlot.BuildingVO.Name).ToLocalizedString() + " " + string.Format("RC_GENERAL_UI_002".ToLocalizedString(), currentBuildingSlot.BuildingVO.Level);
            ShowMenu();
            // Confirm and cancel are enabled after ShowMenu, and construction mode is set last, so
            // SetConfirmButtonOnConstruction works from here on.
            confirmationButton.gameObject.SetActive(true);
            cancelButton.gameObject.SetActive(true);
            isConstructionMode = true;
        }

        void ActivateBuildingAssociatedButtons()
        {
            BuildingType type = currentBuildingSlot.BuildingVO.Type;
            // MainBuilding and Wall get only the info button.
            if (type == BuildingType.MainBuilding || type == BuildingType.Wall)
            {
                infoButton.gameObject.SetActive(true);
            }
            else if ((type & (BuildingType.Turret | BuildingType.Trap)) != 0)
            {
                infoButton.gameObject.SetActive(true);
                destructionButton.gameObject.SetActive(true);
                if (currentBuildingSlot.BuildingVO.BuildingTemplateId == 15)
                {
                    heroButton.gameObject.SetActive(true);
                }
            }
            else
            {
                // Any other type shows no buttons, only this error.
                Debug.LogError("This type isn't existing, verify than you've deleted all BuildingType in the database");
            }
        }

        void ShowBuildingInfoPopup()
        {
            if (OnInfoClick != null)
            {
                // The event is raised before currentBuildingSlot is cleared because the handler
                // needs the building data.
                OnInfoClick(currentBuildingSlot.BuildingVO);
            }

            HideMenu();
            currentBuildingSlot = null;
            menuContextuelOnClickSignal.Fire();
        }

        void ShowHeroInfoPopup()
        {
            if (OnHeroClick != null)
            {
                OnHeroClick(currentBuildingSlot);
            }

            HideMenu();
            currentBuildingSlot = null;
            menuContextuelOnClickSignal.Fire();
        }

        void ShowDestroyWarningPopup()
        {
            // Unlike the info and hero handlers, this keeps currentBuildingSlot, so the destroy
            // handler and later steps still see the selected slot.
            HideMenu();

            if (OnDestroyClick != null)
            {
                OnDestroyClick(currentBuildingSlot);
            }

            menuContextuelOnClickSignal.Fire();
        }

        void SpeedUp()
        {
            HideMenu();
            if (OnSpeedUpClick != null)
            {
                // The current structure is not cleared here, so it stays selected after the
                // speed-up request.
                OnSpeedUpClick(currentMothershipStructureLevelVO);
            }

            menuContextuelOnClickSignal.Fire();
        }

        /// <summary>
        /// Clears both the slot and the confirm/cancel bindings, leaving nothing from this request
        /// for the next one.
        /// </summary>
        void CancelDestruction()
        {
            if (OnCanceledDestructionClick != null)
            {
                OnCanceledDestructionClick();
            }

            HideMenu();
            currentBuildingSlot = null;
            RemoveConfirmationsReference();
        }

        void ValidateConstruction()
        {
            if (OnValidatedConstructionClick != null)
            {
                OnValidatedConstructionClick(currentBuildingSlot);
            }

            HideMenu();
            // Removing the only delegate in each field leaves it null, so a second click before
            // rebinding does nothing. The slot is kept for the owner's validation flow.
            confirmationButton.OnClick -= ValidateConstruction;
            cancelButton.OnClick -= CancelConstruction;
        }

        void CancelConstruction()
        {
            if (OnCancelledConstructionClick != null)
            {
                OnCancelledConstructionClick(currentBuildingSlot);
            }

            HideMenu();
            confirmationButton.OnClick -= ValidateConstruction;
            cancelButton.OnClick -= CancelConstruction;
        }

        public void ShowMothershipContextMenu(MothershipStructureLevelVO mothershipStructureLevelVO)
        {
            // For an UnlockStructure whose PerkValue names a category (not -1), the target becomes
            // the first structure in that category that is upgrading and whose EndUpgradeTime is
            // still after server time. The speed-up button then acts on the structure actually in
            // progress. If no such structure exists, the tapped one is kept.
            if (mothershipStructureLevelVO.StructureTemplate.PerkType == PerkType.UnlockStructure && mothershipStructureLevelVO.StructureTemplate.PerkValue != -1)
            {
                var structures = mothershipModel.GetCategoryStructures(mothershipStructureLevelVO.StructureTemplate.PerkValue);
                foreach (var structure in structures)
                {
                    if (structure.Status == MothershipStructureStatus.Upgrading && structure.EndUpgradeTime > serverModel.UTCTime.Value)
                    {
                        mothershipStructureLevelVO = structure;
                        break;
                    }
                }
            }
            
            currentMothershipStructureLevelVO = mothershipStructureLevelVO;
            // The select sound comes from the resolved structure, which may differ from the one
            // passed in.
            audioManager.PlaySound(mothershipStructureLevelVO.StructureTemplate.OnSelectSFX);
            OnHideCompleted += InitMothershipStructureInfos;
            HideMenu();
        }

        void InitMothershipStructureInfos()
        {
            OnHideCompleted -= InitMothershipStructureInfos;

            // The null check covers a structure cleared by a click handler before the hide
            // completed.
            if (currentMothershipStructureLevelVO != null)
            {
                ActivateMothershipAssociatedButtons();
                TitleLabel.text = (currentMothershipStructureLevelVO.StructureTemplate.Name).ToLocalizedString() + " " + string.Format("RC_GENERAL_UI_002".ToLocalizedString(), currentMothershipStructureLevelVO.Level);
                ShowMenu();
            }
        }

        void ShowMothershipUpgradePopup()
        {
            // UnlockStructure and TownHall structures open the structure list. Every other perk
            // type opens the building list. If ShowBuildings has no listener, nothing opens but
            // the menu still hides.
            if (currentMothershipStructureLevelVO.StructureTemplate.PerkType == PerkType.UnlockStructure || currentMothershipStructureLevelVO.StructureTemplate.PerkType == PerkType.TownHall)
            {
                if (ShowStructures != null)
                {
                    ShowStructures(currentMothershipStructureLevelVO);
                }
            }
            else if (ShowBuildings != null)
            {
                ShowBuildings(currentMothershipStructureLevelVO);
            }

            HideMenu();
            currentMothershipStructureLevelVO = null;
            menuContextuelOnClickSignal.Fire();
        }

        void ShowMothershipSubStructures()
        {
            if (ShowSubStructures != null)
            {
                ShowSubStructures(currentMothershipStructureLevelVO);
            }

            HideMenu();
            currentMothershipStructureLevelVO = null;
            menuContextuelOnClickSignal.Fire();
        }

        void ActivateMothershipAssociatedButtons()
        {
            PerkType perkType = currentMothershipStructureLevelVO.StructureTemplate.PerkType;

            // Example: Level 5 with LevelMax 5 gives isLevelMax true, so only info is offered
            // instead of upgrade.
            bool isLevelMax = currentMothershipStructureLevelVO.Level >= currentMothershipStructureLevelVO.StructureTemplate.LevelMax;
            // The upgrade is blocked when the town hall is below this level's MinTownHallLevel.
            // For TownHall structures it is also blocked when PerkValues[0] is above the player
            // level.
            bool requireResearchLab = currentMothershipStructureLevelVO.CurrentLevel.MinTownHallLevel > mothershipModel.GetTownHallLevel() || (currentMothershipStructureLevelVO.StructureTemplate.PerkType == PerkType.TownHall && currentMothershipStructureLevelVO.CurrentLevel.PerkValues[0] > playerModel.Level.Value);
            bool isUpgrading = currentMothershipStructureLevelVO.Status == MothershipStructureStatus.Upgrading;

            // An upgrading structure shows only speed-up; the info, upgrade, workshop and armory
            // logic below is skipped.
            if (isUpgrading)
            {
                speedUpButton.gameObject.SetActive(true);
            }
            else
            {
                if (isLevelMax || requireResearchLab)
                {
                    infoButton.gameObject.SetActive(true);
                }
                else
                {
                    upgradeButton.gameObject.SetActive(true);
                }

                // The category's first sub-structure decides which button appears, so
                // SubStructuresIds must have at least one entry. The upgrade badge shows if any
                // sub-structure is upgradable, and the loop stops at the first one.
                if (perkType == PerkType.UnlockStructure && currentMothershipStructureLevelVO.StructureTemplate.PerkValue != -1)
                {
                    MothershipStructureCategoriesVO category = mothershipModel.GetCategory(currentMothershipStructureLevelVO.StructureTemplate.PerkValue);
                    BuildingTemplateVO vo = gameDataModel.BuildingModel.Get(category.SubStructuresIds[0]);
                    bool isUpgradable = false;

                    foreach (int structureId in category.SubStructuresIds)
                    {
                        MothershipStructureLevelVO structureVO = mothershipModel.Get(structureId);
                        // A structure still at level 0 passes -1 as its level id. Otherwise the id
                        // of the Levels entry at index Level is passed.
                        if (mothershipModel.IsUpgradable(structureVO.Level == 0 ? -1 : mothershipModel.GetStructure(structureVO.TemplateId).Levels[structureVO.Level].Id, structureVO.TemplateId))
                        {
                            isUpgradable = true;
                            break;
                        }

                    }
                    
                    // A category whose first building has the Trap flag uses the workshop button;
                    // every other category uses the armory button.
                    if ((vo.Type & BuildingType.Trap) == BuildingType.Trap)
                    {
                        workshopButton.gameObject.SetActive(true);
                        workshopButtonUpgrade.SetActive(isUpgradable);
                    }
                    else
                    {
                        armoryButton.gameObject.SetActive(true);                       
                        armoryButtonUpgrade.SetActive(isUpgradable);                        
                    }                   
                }
            }
        }
    }
}
