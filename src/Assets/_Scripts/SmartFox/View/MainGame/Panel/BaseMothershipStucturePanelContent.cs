/*
 * Handles the upgrade button for one mothership structure, whose level VO Init stores.
 * UpgradeBuilding checks its guards in a fixed order: town hall against player level, then the
 * required town hall level, then whether the structure is upgradable. Each failed guard shows its
 * own alert. After the guards pass, the method chooses between a worker-busy prompt, a direct
 * upgrade request, and a resource-conversion prompt. The prompt callbacks send the upgrade with
 * the flag set to true, and the worker-busy path first claims the running upgrade it stored in
 * upgradingStructure.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class BaseMothershipStucturePanelContent : BasePopupContent
    {
        [Inject]
        protected MothershipModel mothershipModel { get; set; }

        [Inject]
        protected PlayerModel playerModel { get; set; }

        [Inject]
        protected ServerModel serverModel { get; set; }

        [Inject]
        private ResourcesModel<ResourcesVO> resourcesModel { get; set; }

        [Inject]
        private ClaimMothershipStructureUpgradeCommand claimMothershipStructureUpgradeCommand { get; set; }

        [Inject]
        private UpgradeMothershipStructureCommand UpgradeMothershipStructureCommand { get; set; }

        [Inject]
        private UISignal.BlockScreenSignal blockScreenSignal { get; set; }

        [Inject]
        private UISignal.DisplayMessageSignal displayMessageSignal { get; set; }

        [Inject]
        private ShowConvertResourcesSmallCommand showConvertResourcesSmallCommand { get; set; }

        [Inject]
        private ShowWorkerBusySmallCommand showWorkerBusySmallCommand { get; set; }

        /// <summary>
        /// Set only by Init; UpgradeBuilding and both validate callbacks read it, so Init must run
        /// first.
        /// </summary>
        protected MothershipStructureLevelVO structureLevelVO;

        /// <summary>
        /// Stored by UpgradeBuilding so that ValidateUpgradeWithWorkerBusy, called later from the
        /// prompt, knows which template's upgrade to claim.
        /// </summary>
        private MothershipStructureLevelVO upgradingStructure;



        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }

        public void Init(MothershipStructureLevelVO structureLevelVO)
        {
            this.structureLevelVO = structureLevelVO;
        }

        public void UpgradeBuilding()
        {
            // At level 0 the id passed is -1; otherwise Levels is indexed by the current Level,
            // e.g. Level 2 reads Levels[2].
            int nextUpgradeStructureId = structureLevelVO.Level == 0 ? -1 : mothershipModel.GetStructure(structureLevelVO.TemplateId).Levels[structureLevelVO.Level].Id;
            bool IsUpgradable = mothershipModel.IsUpgradable(nextUpgradeStructureId, structureLevelVO.TemplateId);
            // Blocks a TownHall upgrade whose PerkValues[0] exceeds the player level: with a value
            // of 5 and player level 4 the upgrade is refused, and the alert shows 5.
            bool cantUpgradeTownHallAboveABase =  structureLevelVO.StructureTemplate.PerkType == PerkType.TownHall && structureLevelVO.CurrentLevel.PerkValues[0] > playerModel.Level.Value;

            if(cantUpgradeTownHallAboveABase)
            {
                displayMessageSignal.Fire(string.Format("RC_NEGATIVE_ALERT_054".ToLocalizedString(), structureLevelVO.CurrentLevel.PerkValues[0]), MessageType.Negative);
            }
            else if(structureLevelVO.CurrentLevel.MinTownHallLevel > mothershipModel.GetTownHallLevel())
            {
                // Reached when this level needs a higher town hall than the one built; the alert
                // shows the required level.
                displayMessageSignal.Fire(string.Format("RC_NEGATIVE_ALERT_003".ToLocalizedString(), structureLevelVO.CurrentLevel.MinTownHallLevel), MessageType.Negative);
            }
            else if(!IsUpgradable)
            {
                // Looks up what unlocks level + 1. A null result gives a generic message;
                // otherwise the returned array is passed straight as the format arguments.
                object[] categoryRequierdParam = mothershipModel.GetCategoryRequieredToUnlockStructure(structureLevelVO.Level + 1, structureLevelVO.TemplateId);

                if(categoryRequierdParam == null)
                {
                    displayMessageSignal.Fire("RC_GENERAL_PANEL_026".ToLocalizedString(), MessageType.Negative);
                }
                else
                {
                    displayMessageSignal.Fire(string.Format("RC_NEGATIVE_ALERT_020".ToLocalizedString(), categoryRequierdParam), MessageType.Negative);
                }
            }
            else
            {
                // If another structure is still upgrading, the player is prompted with that
                // upgrade's remaining time (end time minus server now) and this upgrade's cost
                // instead of sending a request.
                upgradingStructure = mothershipModel.GetUpgradingStructure();

                if(upgradingStructure != null)
                {
                    showWorkerBusySmallCommand.Fire(upgradingStructure.EndUpgradeTime - serverModel.UTCTime.Value
                        , structureLevelVO.CurrentLevel.Cost
                        , ValidateUpgradeWithWorkerBusy
                        , CancelUpgradeWithConvertResources);
                }
                else if(resourcesModel.HasEnoughResources(structureLevelVO.CurrentLevel.Cost))
                {
                    // Screen input is blocked before the request is fired on the direct path with
                    // enough resources.
                    blockScreenSignal.Fire(true);

                    UpgradeMothershipStructureCommand.Fire(new UpgradeMothershipStructureRequestVO(structureLevelVO.TemplateId, false));
                }
                else
                {
                    showConvertResourcesSmallCommand.Fire(structureLevelVO.CurrentLevel.Cost, ValidateUpgradeWithConvertResources, CancelUpgradeWithConvertResources);
                }
            }
        }

        protected void ValidateUpgradeWithWorkerBusy()
        {
            // The running upgrade is claimed before the new upgrade is requested, so the claim is
            // sent first.
            claimMothershipStructureUpgradeCommand.Fire(new ClaimMothershipUpgradeServiceRequestVO(upgradingStructure.TemplateId, true));
            UpgradeMothershipStructureCommand.Fire(new UpgradeMothershipStructureRequestVO(structureLevelVO.TemplateId, true));
        }

        protected void ValidateUpgradeWithConvertResources()
        {
            UpgradeMothershipStructureCommand.Fire(new UpgradeMothershipStructureRequestVO(structureLevelVO.TemplateId, true));
        }

        /// <summary>
        /// Serves as the cancel callback for both prompts and does nothing, so cancelling ends the
        /// flow without sending a request.
        /// </summary>
        protected void CancelUpgradeWithConvertResources()
        {
            
        }
    }
}
