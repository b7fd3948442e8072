/*
 * Fullscreen battle selection screen. On activation it shows the current league's PvP cost, builds
 * one operation item per operation from a factory, and spawns pooled PvE mission items, flagging
 * the one whose SortOrder equals the highest unlocked mission. Deactivation destroys the operation
 * items and returns the mission items to the pool. StartPvP runs a chain of checks, each of which
 * may open a confirmation popup that calls back into ConfirmStartPvP. ConfirmStartPvP sets up the
 * battle model and loads the battle scene.
 */
namespace BriroTia
{
    using System.Collections.Generic;
    using UnityEngine;
    using Zenject;

    public class SelectBattleFullscreenContent : BasePopupContent
    {
        [Inject]
        private OperationModel operationModel;
        [Inject]
        private OperationListItem.Factory operationListItemFactory;
        [Inject]
        private PVEMissionsModel pveMissionsModel;
        [Inject]
        private PVEMissionItem.Pool pveMissionItemPool;
        [Inject]
        private BattleModel battleModel;
        [Inject]
        private PlayerModel playerModel;
        [Inject]
        private ServerModel serverModel;
        [Inject]
        private GameDataModel gameDataModel;
        [Inject]
        private ResourcesModel<ResourcesVO> resourcesModel;
        [Inject]
        private LoadBattleSceneCommand loadBattleSceneCommand;
        [Inject]
        private ShowShieldWarningSmallCommand showShieldWarningSmallCommand;
        [Inject]
        private ShowNoCrateRewardWarningPopupCommand showNoCrateRewardWarningPopupCommand;
        [Inject]
        private ShowConvertResourcesSmallCommand showConvertResourcesSmallCommand;
        [Inject]
        private UISignal.DisplayMessageSignal displayMessageSignal;
        [Inject]
        private UISignal.HidePopupSignal hidePopupSignal;

        [SerializeField]
        private Transform operationsContainer;
        [SerializeField]
        private Transform pveMissionsContainer;
        [SerializeField]
        private PriceComponent pvpPrice;
        [SerializeField]
        private CrownCrateButtonComponent pvpCrownCrateButton;
        [SerializeField]
        private PVECrownCrateButtonComponent pveCrownCrateButton;
        [SerializeField]
        private PVOCrownCrateButtonComponent pvoCrownCrateButton;

        /// <summary>
        /// Two lists track the created items so that OnDeactivated can release each kind the right
        /// way: Destroy for factory-made operation items, Despawn for pooled mission items.
        /// </summary>
        private readonly List<OperationListItem> operationItems = new List<OperationListItem>();
        private readonly List<PVEMissionItem> pveMissionItems = new List<PVEMissionItem>();

        public override Popup Type
        {
            get
            {
                return Popup.Fullscreen;
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();
            // The displayed cost comes from the current league's PvPCost, the same value StartPvP
            // checks against resources.
            pvpPrice.SetPrice(gameDataModel.LeagueModel.Get(playerModel.CurrentLeague).PvPCost, false, false, true);
            foreach (OperationVO operation in operationModel.GetOperations())
            {
                OperationListItem item = operationListItemFactory.Create();
                item.transform.SetParent(operationsContainer, false);
                item.Init(operation);
                operationItems.Add(item);
            }
            int highestUnlocked = pveMissionsModel.GetHighestUnlockedMission();
            foreach (PVEMissionVO mission in pveMissionsModel.GetPVEMissionOrderingByY())
            {
                PVEMissionItem item = pveMissionItemPool.Spawn();
                item.transform.SetParent(pveMissionsContainer, false);
                // Only the mission whose SortOrder equals the highest unlocked value gets true.
                // For example, with 3 as the highest, only the mission with SortOrder 3 is
                // flagged.
                item.Init(mission, mission.SortOrder == highestUnlocked);
                pveMissionItems.Add(item);
            }
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            foreach (OperationListItem item in operationItems)
            {
                Destroy(item.gameObject);
            }
            operationItems.Clear();
            foreach (PVEMissionItem item in pveMissionItems)
            {
                // Mission items go back to the pool rather than being destroyed, so the next
                // activation can reuse them.
                pveMissionItemPool.Despawn(item);
            }
            pveMissionItems.Clear();
        }

        public void StartPvP()
        {
            // PvP is blocked once the season has no more than BattlePreventTime left. For example,
            // with 300 remaining and a limit of 600, the alert shows and nothing else runs.
            if (serverModel.SeasonRemainingTime.Value <= gameDataModel.GameConfigs.BattlePreventTime)
            {
                displayMessageSignal.Fire("RC_NEGATIVE_ALERT_016".ToLocalizedString(), MessageType.Negative);
                return;
            }
            LeagueVO leagueVO = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);
            // A positive result means a shield is still active. For example, an end time of 1000
            // and a current time of 900 give 100.
            int shieldTimeRemaining = playerModel.ShieldEndTime - serverModel.UTCTime.Value;
            // Checks run in priority order and only the first match opens a popup: not enough
            // resources first, then an active shield, then the crate-reward warning if that flag
            // is still false. The battle starts directly only when none of them apply.
            if (!resourcesModel.HasEnoughResources(leagueVO.PvPCost))
            {
                showConvertResourcesSmallCommand.Fire(leagueVO.PvPCost, ConfirmStartPvP, CancelStartPvP);
            }
            else if (shieldTimeRemaining > 0)
            {
                // Unlike the other two popups, this one is given no cancel callback.
                showShieldWarningSmallCommand.Fire(ConfirmStartPvP, new Ref<int>(shieldTimeRemaining));
            }
            else if (!playerModel.NoCrateRewardFullPopupShown)
            {
                showNoCrateRewardWarningPopupCommand.Fire(ConfirmStartPvP, CancelStartPvP);
            }
            else
            {
                ConfirmStartPvP();
            }
        }

        public void Close()
        {
            hidePopupSignal.Fire(Popup.Fullscreen);
        }

        private void ConfirmStartPvP()
        {
            // Resets the battle state so values from an earlier PvE or revenge battle do not carry
            // into this PvP battle.
            battleModel.BattleCounter = 0;
            battleModel.RequestedPVE = -1;
            battleModel.BattleMode = BattleMode.PVP;
            battleModel.RevengeReportId = null;
            loadBattleSceneCommand.Fire(new Ref<bool>(false));
        }

        private void CancelStartPvP()
        {
            // Cancelling closes only the small popup and leaves this fullscreen screen open.
            hidePopupSignal.Fire(Popup.Small);
        }
    }
}
