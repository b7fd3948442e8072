/*
 * Runs the colony tab's map interaction: picking, placing, dragging, confirming and removing
 * buildings, plus the first-landing camera intro and the shield countdown label. Initialize hooks
 * signals and context-menu callbacks, and Dispose unhooks them. The handlers share a few fields:
 * moveableSlot is the slot Update may drag, outlinedSlot is the highlighted one, tempSlot is a
 * placed placeholder waiting for its real slot, and constructionInitiated lets one UI click pass
 * without cancelling. A new building starts as a placeholder from OnConstructBuilding, is dragged
 * through Start/Move/EndBuildingMovement and is sent by OnValidateConstruction. OnSlotCreated then
 * swaps the placeholder for the real slot.
 */
namespace BriroTia
{
    using UnityEngine;
    using Zenject;
    using UniRx;
    using DG.Tweening;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Initialize and Dispose are the Zenject IInitializable and IDisposable hooks, and they must
    /// stay paired so that every handler added is removed again.
    /// </summary>
    public class ColonyPanel : MonoBehaviour, IInitializable, System.IDisposable {
        /// <summary>
        /// Screen-space distance in pixels. A release closer than this to the press point, with no
        /// drag, counts as a tap that deselects the slot.
        /// </summary>
        private const float CLIC_INPUT_DISTANCE = 100;

        public ParticleSystem purchaseBuildingParticlesPrefab;

        /// <summary>
        /// Slot currently bounced and outlined with a blinking shader. RemoveOutline turns the
        /// blink off and clears it.
        /// </summary>
        private BuildingSlot outlinedSlot;
        /// <summary>
        /// Slot that Update may drag. While it is non-null, SetMoveableSlot keeps tab switching
        /// locked.
        /// </summary>
        private BuildingSlot moveableSlot;
        /// <summary>
        /// Placeholder kept after an add request is sent. OnSlotCreated removes its view once the
        /// model reports the created slot.
        /// </summary>
        private BuildingSlot tempSlot;

        /// <summary>
        /// True only between a press that hit moveableSlot and the following release. The camera
        /// stays locked for that span.
        /// </summary>
        private bool slotInMovement = false;
        private ParticleSystem purchaseBuildingParticles;
        private BuildingSelection buildingSelectionIndicator;

        /// <summary>
        /// Pointer position at press time, compared against the release position in
        /// EndBuildingMovement.
        /// </summary>
        private Vector3 startInput;

        [SerializeField]
        private RangeIndicatorComponent rangeIndicator;
        [SerializeField]
        private Transform patrolMinionContainer;
        [SerializeField]
        private Transform contextMenuContainer;
        [SerializeField]
        private GameObject newBuildingNotification;
        [SerializeField]
        private GameObject leaveColonyButton;
        [SerializeField]
        private GameObject constructionButton;
        [SerializeField]
        private GameObject shieldGameObject;
        [SerializeField]
        private RagnaUIText shieldTimeLabel;
        private BuildingSlot pendingBuildingSlot;
        /// <summary>
        /// Set when a construction starts or is validated. The next OnUIClicked only clears it, so
        /// that click does not cancel the placeholder or drop the selection.
        /// </summary>
        private bool constructionInitiated = false;

        //animation
        private Vector3 lastSlotCoordPos = Vector3.zero;
        /// <summary>
        /// ShieldEndTime minus the server's UTC time. A value of zero or more is shown, and a
        /// negative value hides the shield.
        /// </summary>
        private int shieldTime;

        [Inject] private TutorialSignal.ColonyIntroOverSignal colonyIntroOverSignal;
        [Inject] private GameHudMediator gameHudMediator;
        [Inject] private GameManager gameManager;
        [Inject] private AudioManager audioManager;
        [Inject] private GlobalResourcesManager globalResourcesManager;
        [Inject] private UISignal.DisplayMessageSignal displayMessageSignal;
        [Inject] private UISignal.BlockScreenSignal blockScreenSignalTrigger;
        [Inject] private MapSignal.BuildingSlotSelectedSignal buildingSlotSelectedSignal;
        [Inject] private MapSignal.ConstructBuildingSignal contructBuildingSignal;
        [Inject] private UISignal.ContextMenuOnClickSignal contextMenuOnClickSignal;
        [Inject] private ModelSignal.MapModelSlotCreateSlotSignal mapModelSlotCreateSlotSignal;

        [Inject] private RemoveBuildingCommand removeBuildingCommand;
        [Inject] private MoveBuildingCommand moveBuildingCommand;
        [Inject] private AddBuildingCommand addBuildingCommand;
        [Inject] private WatchLandingCommand watchLandingCommand;
        [Inject] private ShowDestroyBuildingSmallContentCommand showDestroyBuildingSmallContentCommand;
        [Inject] private ShowTestYourDefensesSmallContentCommand showTestYourDefensesSmallContentCommand;
        [Inject] private ShowColonyBuildingInfoPanelContentCommand showColonyBuildingInfoPanelContentCommand;
        [Inject] private ShowAssignHeroPanelCommand showAssignHeroPanelCommand;
        [Inject] private ShowBuildingListPopupCommand showBuildingListPopupCommand;

        [Inject] private MapSignal.MapReadySignal mapReadySignal;
        [Inject] private UISignal.SelectTabSignal selectTabSignalTrigger;
        [Inject] private ShowConvertResourcesSmallCommand showConvertResourcesSmallCommand;

        [Inject] private PlayerModel playerModel;
        [Inject] private GameDataModel gameDataModel;
        [Inject] private BattleModel battleModel;
        [Inject] private MapModel mapModel;
        [Inject] private ServerModel serverModel;
        [Inject] private ResourcesModel<ResourcesVO> resourcesModel;
        [Inject] private ContextMenu contextMenu;
        [Inject] private TutorialManager tutorialManager;
        [Inject] private DestroyBuildingSmallContent destroyBuildingSmallContent;

        [Inject(Id = TabCamera.Colony)] private CameraController cameraController;
        [Inject] private MapView mapView;
        [Inject] private UISignal.BlockScreenSignal blockScreenSignal;
        [Inject] private TutorialSignal.MainMenuReadySignal tutorialMainMenuReadySignal;
        [Inject] private TutorialSignal.OnValidateTurretConstruction onValidateTurretConstruction;
        [Inject] private PatrolMinionManager patrolMinionComponent;

        public MapModel MapModel { get { return mapModel; } }

        /// <summary>
        /// Runs once when the panel is set up. AddTo(this) ties both UniRx subscriptions to this
        /// component's lifetime, so they end when it is destroyed.
        /// </summary>
        public void Initialize() { 
            constructionInitiated = false;

            playerModel.IsNewBuilding.Subscribe(_ => DoBuildingNotification()).AddTo(this);
            serverModel.UTCTime.Subscribe(_ => UpdateShieldTime()).AddTo(this);

            // The purchase particles and the selection indicator are created once here and reused
            // for every place, move and destroy effect.
            purchaseBuildingParticles = GameObject.Instantiate(purchaseBuildingParticlesPrefab);
            buildingSelectionIndicator = GameObject.Instantiate(globalResourcesManager.AssetResources.buildingSelectionIndicator);
            buildingSelectionIndicator.gameObject.SetActive(false);

            // Each handler added here is removed in Dispose. A handler left attached would keep
            // firing into a disposed panel.
            mapReadySignal += OnMapReady;
            buildingSlotSelectedSignal += OnBuildingSlotSelected;
            mapModelSlotCreateSlotSignal += OnSlotCreated;
            contructBuildingSignal += OnConstructBuilding;
            destroyBuildingSmallContent.OnDestroyClick += OnDestroyBuildingRequest;
            contextMenuOnClickSignal += OnMenuContextuelSelection;

            contextMenu.OnInfoClick = ShowBuildingInfo;
            contextMenu.OnHeroClick = ShowHeroInfo;
            contextMenu.OnDestroyClick = ShowDestroyBuilding;
            contextMenu.OnCancelledConstructionClick = OnCancelConstruction;
            contextMenu.OnValidatedConstructionClick = OnValidateConstruction;
            // Called once at the start so the badge and the non-Colony tab state are correct
            // before any change arrives. Home takes the branch that hides the map and clears the
            // selection.
            DoBuildingNotification();
            OnSelectTab(TabName.Home);
        }

        private void DoBuildingNotification() {
            // The badge is visible whenever at least one new building id is listed.
            newBuildingNotification.SetActive(playerModel.NewBuidingIdList.Count>0);
        }

        /// <summary>
        /// Unblocks the screen and moves the patrol container beside the map view, keeping its
        /// local transform. It builds the navmesh before the loop that spawns patrolling minions,
        /// and shows the map and minions only if Colony was the last active tab. Each building's
        /// item components are switched off.
        /// </summary>
        private void OnMapReady() {
            blockScreenSignalTrigger.Fire(false);
            patrolMinionContainer.transform.SetParent(mapView.transform.parent, false);
            mapView.BuildNavMesh();
            mapView.SetActive(gameManager.LastActiveTab == TabName.Colony);
            selectTabSignalTrigger.Fire(gameManager.LastActiveTab);
            var slots = mapView.GetSlots();
            for (int i = 0; i < slots.Count; i++) {
                patrolMinionComponent.SpawnPatrollingMinionsByBuilding(slots[i], patrolMinionContainer);
                DeactivateBuildingComponent(slots[i].Building);
            }
            patrolMinionContainer.gameObject.SetActive(gameManager.LastActiveTab == TabName.Colony);
            tutorialMainMenuReadySignal.Fire();
        }

        /// <summary>
        /// Reverses the signal subscriptions made in Initialize and clears the context-menu
        /// callbacks listed here.
        /// </summary>
        public void Dispose() {
            contructBuildingSignal -= OnConstructBuilding;
            buildingSlotSelectedSignal -= OnBuildingSlotSelected;
            mapModelSlotCreateSlotSignal -= OnSlotCreated;
            mapReadySignal -= OnMapReady;
            destroyBuildingSmallContent.OnDestroyClick -= OnDestroyBuildingRequest;
            contextMenuOnClickSignal -= OnMenuContextuelSelection;

            contextMenu.OnInfoClick = null;
            contextMenu.OnDestroyClick = null;
            contextMenu.OnCancelledConstructionClick = null;
            contextMenu.OnValidatedConstructionClick = null;
        }

        /// <summary>
        /// The camera locks are skipped when there is no camera controller, but the screen-block
        /// signal always fires.
        /// </summary>
        private void LockPlayerInput(bool lockInput) {
            if(cameraController != null) {
                cameraController.LockUIClick = lockInput;
                cameraController.ZoomLocked = lockInput;
                cameraController.TapLocked = lockInput;
            }
            blockScreenSignal.Fire(lockInput);
        }

        /// <summary>
        /// Starts the first-landing intro. Input is locked and the HUD hidden, then the camera is
        /// placed at the z of the first spawn point and flown to z = 28 over the league's pan
        /// duration. The rocket under the first Main building is lifted to local y 10 so it can
        /// descend later. At least one spawn point and one Main building are required.
        /// </summary>
        private void PlayNewPlanetSequence() {
            LockPlayerInput(true);
            gameHudMediator.Hide();
            var z = MapModel.UserMap.SpawnPoints[0].z;
            var dest = 28f;
            cameraController.enabled = true;
            cameraController.SetPosition(new Vector2(0, z));
            // This handler removes itself when it runs, so each intro triggers it once.
            cameraController.MovementFinished += Camera_OnMovementCompleted;

            var league = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);
            cameraController.FlyTo(new Vector3(0, 0, dest), league.PanDuration,0,Ease.InOutQuad,true);
            var main = mapView.CurrentMap.GetBuildingsByType(AttackTargetType.Main)[0];
            var rocket = main.transform.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == "Rocket");
            if (rocket != null)
            {
                rocket.transform.localPosition = new Vector3(rocket.transform.localPosition.x, 10, rocket.transform.localPosition.z);
            }
        }

        /// <summary>
        /// Snaps the camera to (0, 28), the FlyTo destination. With a rocket, it plays the sound
        /// and particles, shakes the camera and tweens the rocket down to local y 2.234 over
        /// RocketLandingTime. Input stays locked until the tween's OnComplete. Without a rocket,
        /// the same finishing steps run at once.
        /// </summary>
        private void Camera_OnMovementCompleted() {
            cameraController.MovementFinished -= Camera_OnMovementCompleted;
            cameraController.SetPosition(new Vector2(0, 28));
            var main = mapView.CurrentMap.GetBuildingsByType(AttackTargetType.Main)[0];
            var rocket = main.transform.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == "Rocket");
            if (rocket != null)
            {
                audioManager.PlaySound(AudioList.SpaceshipLandingOnHQ);
                var rocketParticles = rocket.GetComponentInChildren<ParticleSystem>();
                if (rocketParticles != null)
                {
                    rocketParticles.Play();
                }
                cameraController.Shake(gameDataModel.GameConfigs.RocketLandingTime, 0.1f);
                rocket.transform.DOLocalMoveY(2.234f, gameDataModel.GameConfigs.RocketLandingTime).OnComplete(()=>
                {
                    gameHudMediator.Show();
                    if (rocketParticles != null)
                    {
                        rocketParticles.Stop();
                    }
                    
                    colonyIntroOverSignal.Fire();
                    // MustWatchLanding is cleared here, so OnSelectTab will not replay the intro.
                    playerModel.MustWatchLanding = false;
                    watchLandingCommand.Fire(null);
                    LockPlayerInput(false);
                });
            }
            else
            {
                colonyIntroOverSignal.Fire();
                gameHudMediator.Show();
                playerModel.MustWatchLanding = false;
                watchLandingCommand.Fire(null);
                LockPlayerInput(false);
            }
           
        }

        /// <summary>
        /// Runs on each server time change. The label is hidden during a tutorial unless that
        /// tutorial allows it. For example, with ShieldEndTime 1000 and a time of 400 it shows 600.
        /// At 1000 it still shows 0, and at 1001 it hides.
        /// </summary>
        private void UpdateShieldTime() {
            if (!tutorialManager.IsTutorialInProgress() || tutorialManager.ShowShieldTime)
            {
                shieldTime = playerModel.ShieldEndTime - serverModel.UTCTime.Value;
                if (shieldTime >= 0)
                {
                    shieldTimeLabel.text = shieldTime.ToTimeString(false);
                    shieldGameObject.SetActive(true);
                }
                else
                {
                    shieldGameObject.SetActive(false);
                }
            }
            else {
                shieldGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// OnUIClicked runs first. The Colony branch shows the map, minions and camera, moves the
        /// shared context menu under this panel and starts the intro when needed. The other branch
        /// hides everything and resets the camera.
        /// </summary>
        public void OnSelectTab(Ref<TabName> index) {
            OnUIClicked();

            if ((TabName)index == TabName.Colony)
            {
                mapView.SetActive(true);
                patrolMinionContainer.gameObject.SetActive(true);
                cameraController.gameObject.SetActive(true);
                // The context menu object is shared, so it is reparented here and set up for the
                // Colony tab each time this tab opens.
                contextMenu.transform.SetParent(contextMenuContainer, false);
                contextMenu.Init(TabName.Colony);
                if (playerModel.MustWatchLanding)
                {
                    PlayNewPlanetSequence();
                }
            }
            else
            {
                cameraController.gameObject.SetActive(false);
                contextMenu.RemoveConfirmationsReference();
                if (cameraController != null)
                {
                    cameraController.ResetPosition();
                }
                mapView.SetActive(false);
                patrolMinionContainer.gameObject.SetActive(false);
                // Must run before BuildingSelection(null), because that call clears moveableSlot.
                // Run afterwards, CancelConstruction would no longer see the placeholder to
                // remove.
                CancelConstruction();
                BuildingSelection(null);
            }
        }

        /// <summary>
        /// Any UI click clears the outline. It also cancels an unconfirmed placeholder and the
        /// selection, unless a construction was just started or validated. In that case only the
        /// flag is consumed, and the next click cancels as usual.
        /// </summary>
        public void OnUIClicked() {
            RemoveOutline();
            if (!constructionInitiated)
            {
                CancelConstruction();
                BuildingSelection(null);
            }
            else {
                constructionInitiated = false;
            }
        }

        private void ShowBuildingInfo(BuildingVO vo) {
            BuildingSelection(null);
            showColonyBuildingInfoPanelContentCommand.Fire(vo);
        }

        private void ShowHeroInfo(BuildingSlot slot) {
            BuildingSelection(null);
            showAssignHeroPanelCommand.Fire(slot);
        }

        public void ShowTestYourDefenses() {
            OnUIClicked();
            // The pending battle request fields are reset before the test-your-defenses popup
            // opens.
            battleModel.RequestedPVE = -1;
            battleModel.RevengeReportId = null;
            showTestYourDefensesSmallContentCommand.Fire();
        }

        public void ShowConstructionScreen() {
            OnUIClicked();
            showBuildingListPopupCommand.Fire();
        }

        /// <summary>
        /// Accept callback for the resource conversion popup. It resends the add request with
        /// conversion of missing resources allowed.
        /// </summary>
        private void ValideConstructionWithConvertResources() {
            SendConstructionRequest(true);
        }

        /// <summary>
        /// Decline callback for the same popup. It removes the placeholder stored by
        /// OnValidateConstruction and forgets it.
        /// </summary>
        private void CancelConstructionAfterAskingForResourcesConvert() {
            audioManager.PlaySound(AudioList.BuildingCancelBuild);
            OnCancelConstruction(pendingBuildingSlot);
            pendingBuildingSlot = null;
        }

        /// <summary>
        /// The confirm button of the construction menu. When the cost is covered, the request goes
        /// out at once. Otherwise the conversion popup decides through the two callbacks above. The
        /// leave and build buttons come back in both cases.
        /// </summary>
        private void OnValidateConstruction(BuildingSlot obj) {
            constructionInitiated = true;
            audioManager.PlaySound(AudioList.BuildingValidateBuild);
            pendingBuildingSlot = obj;
            onValidateTurretConstruction.Fire();
            if (resourcesModel.HasEnoughResources(obj.BuildingVO.Cost))
            {
                SendConstructionRequest(false);
            }
            else {
                showConvertResourcesSmallCommand.Fire(obj.BuildingVO.Cost, ValideConstructionWithConvertResources, CancelConstructionAfterAskingForResourcesConvert);
            }

            ToggleColonyUI(true);
        }

        /// <summary>
        /// Turns the dragged slot's centred position back into corner coordinates. It sends the add
        /// request only while the slot is still a placeholder (Id -1) and the area is buildable
        /// with no ids excluded. When it is not buildable, nothing is sent and the placeholder
        /// stays selected.
        /// </summary>
        private void SendConstructionRequest(bool convertMissingResources) {
            var position = ComputeTransformToSlotCoords(moveableSlot.transform.position, moveableSlot.BuildingVO.BuildingTemplate.Size);
            BuildingTemplateVO buildingTemplate = gameDataModel.BuildingModel.Get(moveableSlot.SlotVO.BuildingId);
            if (moveableSlot.SlotVO.Id == -1 && mapModel.IsBuildable(position.x, position.y, position.z, moveableSlot.BuildingVO.BuildingTemplate.Size, null, buildingTemplate.Type))
            {
                var data = new AddBuildingRequestVO(position.x, moveableSlot.SlotVO.BuildingId, position.y, position.z, convertMissingResources);
                addBuildingCommand.Fire(data);
                purchaseBuildingParticles.transform.position = moveableSlot.transform.position;
                purchaseBuildingParticles.Play();

                audioManager.PlaySound(AudioList.BuildingDrop);

                // The placeholder is kept as tempSlot until OnSlotCreated. moveableSlot is cleared
                // before BuildingSelection(null) so that call does not snap the dropped
                // placeholder back to its SlotVO coordinates.
                tempSlot = moveableSlot;
                SetMoveableSlot(null);
                BuildingSelection(null);
            }
        }

        /// <summary>
        /// Removes the slot's view from the map, clears the selection and restores the leave and
        /// build buttons.
        /// </summary>
        private void OnCancelConstruction(BuildingSlot obj) {
            audioManager.PlaySound(AudioList.BuildingCancelBuild);
            mapView.RemoveSlot(obj);
            BuildingSelection(null);
            ToggleColonyUI(true);
        }

        private void ShowDestroyBuilding(BuildingSlot slot) {
            BuildingSelection(null);
            showDestroyBuildingSmallContentCommand.Fire(slot);
        }

        /// <summary>
        /// Plays the effect at the slot and, if OnRemoveSlot is set, invokes it and then clears the
        /// three slot callbacks. It hides the building, sends a remove request for the slot id and
        /// clears the selection.
        /// </summary>
        private void OnDestroyBuildingRequest(BuildingSlot slot) {
            purchaseBuildingParticles.transform.position = slot.transform.position;
            purchaseBuildingParticles.Play();
            audioManager.PlaySound(AudioList.BuildingRemove);
            if (slot.OnRemoveSlot != null)
            {
                slot.OnRemoveSlot(slot.SlotVO);
                slot.OnRemoveSlot = null;
                slot.OnMovingSlot = null;
                slot.OnStopMovingSlot = null;
			}

			if (slot.Building != null) {
				Debug.Log("hide building");
				slot.Building.gameObject.SetActive (false);
			}

            var data = new RemoveBuildingRequestVO(slot.SlotVO.Id);
            removeBuildingCommand.Fire(data);
			BuildingSelection (null);
        }

        /// <summary>
        /// Starts placing a new building near the camera's position. When the map model finds no
        /// buildable spot, only the flag is set and nothing appears. Otherwise a placeholder slot
        /// is created, made moveable and focused, the leave and build buttons hide, and the
        /// confirm/cancel menu opens.
        /// </summary>
        private void OnConstructBuilding(BuildingVO buildingVO) {
            constructionInitiated = true;

            Vector3 buildablePosition;
            if (mapModel.ComputeBuildablePosition(buildingVO.BuildingTemplate.Size, cameraController.transform.position, buildingVO.Type, out buildablePosition)) {
                var slot = mapView.CreateSlot(buildingVO.BuildingTemplateId, buildablePosition.x, buildablePosition.y, buildablePosition.z, buildingVO.Level);
                SetMoveableSlot(slot);
                DeactivateBuildingComponent(moveableSlot.Building);
                audioManager.PlaySound(AudioList.BuildingSelectMenu);
                moveableSlot.Building.transform.Find("Clickable").gameObject.layer = LayerMask.NameToLayer("Selected");
                moveableSlot.Building.animationShader.PlaySelectionBlink(true);

                // The slot transform sits at the footprint centre. For size 3 at corner (4, y, 6),
                // middle is 1, so the transform is at (5, height, 7).
                moveableSlot.transform.position = ComputeSlotCoordsToTransform(buildablePosition.x, buildablePosition.y, buildablePosition.z, buildingVO.BuildingTemplate.Size, null);
                cameraController.FlyTo(moveableSlot.transform.position,Time.deltaTime);
                ToggleColonyUI(false);
                buildingSelectionIndicator.SetColor(true);
                buildingSelectionIndicator.SetTarget(moveableSlot);
                contextMenu.ShowConstructionConfirmation(moveableSlot);
                BuildingSelection(moveableSlot);
            }
        }

        /// <summary>
        /// Handles a map tap, and EndBuildingMovement's reselect with isEndMovement true, which
        /// skips the selection sound. While another slot is moveable, a tap only moves the outline.
        /// Main buildings and walls get the context menu and outline, but moveableSlot is cleared
        /// so they cannot be dragged.
        /// </summary>
        private void OnBuildingSlotSelected(BuildingSlot slot, bool isEndMovement) {
            RemoveOutline();
            if (slot!=null && slot.BuildingVO != null) {
                outlinedSlot = slot;
            }

            if(moveableSlot == null) {
                SetMoveableSlot(slot);
                BuildingSelection(slot);
                buildingSelectionIndicator.Hide();

                if (slot != null && slot.BuildingVO!=null) {
                    slot.BounceAndOutline();
                    outlinedSlot.Building.animationShader.PlaySelectionBlink(true);
                    buildingSelectionIndicator.SetTarget(moveableSlot);
                    if (!isEndMovement) {
                        string audioMapSelection = slot.BuildingVO.BuildingTemplate.OnMapSelectionSFX;
                        if(!string.IsNullOrEmpty(audioMapSelection))
                        {
                            audioManager.PlaySound(audioMapSelection);
                        }
                    }
                    contextMenu.ShowBuildingContextMenu(slot);                    
                    if (slot.BuildingVO.Type == BuildingType.MainBuilding || slot.BuildingVO.Type == BuildingType.Wall)
                    {
                        SetMoveableSlot(null);
                        buildingSelectionIndicator.Hide();
                    }
					
                } else {
                    SetMoveableSlot(null);
                }
            }
        }

        private void RemoveOutline() {
            if (outlinedSlot != null) {
                outlinedSlot.Building.animationShader.PlaySelectionBlink(false);
                outlinedSlot.RemoveHighlight();
                outlinedSlot = null;
            }
        }

        /// <summary>
        /// With null it clears everything. A moveable slot snaps back to its saved SlotVO
        /// coordinates, passing its own id as the whitelist. Then the grid, indicator and range
        /// hide, the camera unlocks, the drag flag clears and the menu hides. With a slot it only
        /// shows the grid for that type and the range; moveableSlot is not changed.
        /// </summary>
        private void BuildingSelection(BuildingSlot slot) {
            if (slot == null) {
                if (moveableSlot != null) {                   

                    var position = ComputeSlotCoordsToTransform(moveableSlot.SlotVO.GetX, moveableSlot.SlotVO.GetY, moveableSlot.SlotVO.GetZ, moveableSlot.BuildingVO.BuildingTemplate.Size, new List<int> { moveableSlot.SlotVO.Id });
                    moveableSlot.transform.position = position;
                }
                mapView.ShowGrid(false,BuildingType.None);
                SetMoveableSlot(null);
                buildingSelectionIndicator.Hide();
                rangeIndicator.TurnOff();
                cameraController.DoLock(false);
                slotInMovement = false;
                contextMenu.HideMenu();
            }
            else {
                mapView.ShowGrid(true, slot.BuildingVO.Type);
                rangeIndicator.SetTargetAndRange(slot);                
            }
        }

        /// <summary>
        /// Only placeholders with Id -1 are cancelled. An existing building being moved is left in
        /// place.
        /// </summary>
        private void CancelConstruction() {
            if (moveableSlot != null && moveableSlot.SlotVO.Id == -1) {
                OnCancelConstruction(moveableSlot);
            }
        }

        /// <summary>
        /// Runs when the model creates a slot. It switches off the slot's item components and
        /// spawns patrol minions when the building type has the Spawning flag. If a placeholder is
        /// pending, its view is removed and, when allowed, placement of the same building starts
        /// again straight away.
        /// </summary>
        private void OnSlotCreated(SlotVO slotVO) {
            BuildingSlot slot = mapView.GetSlot(slotVO);
            if (slot != null)
            {
                DeactivateBuildingComponent(slot.Building);
            }

            if (slot != null && (slot.BuildingVO.BuildingTemplate.Type & BuildingType.Spawning) == BuildingType.Spawning)
            {
                patrolMinionComponent.SpawnPatrollingMinionsByBuilding(slot, patrolMinionContainer);
            }

            if (tempSlot != null) {
                var buildingVO = slot.BuildingVO;
                mapView.RemoveSlot(tempSlot);
                tempSlot = null;
                if (IsConstructibleAgain(buildingVO)) {
                    OnConstructBuilding(buildingVO);
                }
            }
        }

        /// <summary>
        /// Returns false when the overall building cap is reached. When this building's own limit
        /// is reached, it returns false only for the Trap or Turret flags. Any other type returns
        /// true even at its limit.
        /// </summary>
        private bool IsConstructibleAgain(BuildingVO buildingVO) {
            bool isMaxBuildingReached = mapView.IsMaxBuildingreached();
            if(isMaxBuildingReached)
            {
                return false;
            }
            if (mapView.IsBuildingLimitReached(buildingVO))
            {
                //the available building traps is reached
                if ((buildingVO.Type & BuildingType.Trap) == BuildingType.Trap) {
                    return false;
                }
                //the available building turrets is reached
                if ((buildingVO.Type & BuildingType.Turret) == BuildingType.Turret) {
                    return false;
                }
            }
            return true;
        }

        private void DeactivateBuildingComponent(BuildingAI building)
        {
            if (building != null) {
                // GetComponents reads only the building's own GameObject, not its children, and
                // sets IsActive false on each item component found there.
                var components = building.GetComponents<Zendenor.IItemComponent>();
                for (int i = 0, C = components.Length; i < C; i++) {
                    components[i].IsActive = false;
                }
            }

        }

        private void ToggleColonyUI(bool doShow) {
            leaveColonyButton.SetActive(doShow);
            constructionButton.SetActive(doShow);
        }

        /// <summary>
        /// Runs only while a slot is moveable. Press, hold and release are checked separately, so
        /// all three can fire in the same frame.
        /// </summary>
        void Update() {
            if (moveableSlot != null) {
                if (Input.GetMouseButtonDown(0) && !cameraController.IsUIButton()) {
                    StartBuildingMovement();
                }

                if (Input.GetMouseButton(0)) {
                    MoveBuilding();
                }

                if (Input.GetMouseButtonUp(0)) {
                    EndBuildingMovement();
                }
            }
        }

        /// <summary>
        /// Notifies OnMovingSlot and records the press point. It checks that the pointer is on
        /// moveableSlot using the "Selected" layer, which SetMoveableSlot assigns. Only a press on
        /// the slot starts a drag and locks the camera, so a press elsewhere leads to the tap path
        /// on release.
        /// </summary>
        private void StartBuildingMovement() {
            if (moveableSlot != null && !slotInMovement && !cameraController.IsUIButton()) {
                if (moveableSlot.OnMovingSlot != null)
                {
                    moveableSlot.OnMovingSlot(moveableSlot.SlotVO);
                }
                startInput = Input.mousePosition;
                var slot = mapView.GetSlot(cameraController.GetWorldPoint("Selected"), moveableSlot.Building.gameObject.layer);
                if (slot == moveableSlot) {
                    slotInMovement = true;
                    cameraController.DoLock(true);
                }
            }
        }

        /// <summary>
        /// Each held frame, the map hit is rounded to a cell and treated as the footprint corner.
        /// For size 2, cell (4, _, 6) gives centre (4.5, _, 6.5). The slot moves only inside the
        /// map bounds. Buildability, excluding the slot's own id, sets the indicator colour, the
        /// confirm button and the red effect: 1 when blocked, 0 when clear.
        /// </summary>
        private void MoveBuilding() {
            if (moveableSlot != null && slotInMovement) {
                var slotCoords = GetSlotCoordsHit("Map");
                int size = moveableSlot.BuildingVO.BuildingTemplate.Size;
                if (slotCoords != Vector3.zero) {
                    float x = slotCoords.x;
                    float y = slotCoords.y;
                    float z = slotCoords.z;
                    int _size = moveableSlot.BuildingVO.BuildingTemplate.Size;
                    Vector3 pos = ComputeSlotCoordsToTransform(x, y, z, _size, new List<int> { moveableSlot.SlotVO.Id });
                    if(mapModel.IsInBounds(new Vector2(pos.x, pos.z)))
                    {
                        moveableSlot.transform.position = pos;
                        if(slotCoords != lastSlotCoordPos)
                        {
                            audioManager.PlaySound(AudioList.BuildingMove);
                        }
                        lastSlotCoordPos = slotCoords;
                        var buildable = mapModel.IsBuildable(pos.x, pos.y, pos.z, size, new List<int> { moveableSlot.SlotVO.Id }, moveableSlot.BuildingVO.Type);
                        buildingSelectionIndicator.SetColor(buildable);
                        contextMenu.SetConfirmButtonOnConstruction(buildable);
                        if (buildable)
                        {
                            moveableSlot.Building.animationShader.PlayRedEffect(0);
                        }
                        else
                        {
                            moveableSlot.Building.animationShader.PlayRedEffect(1);
                        }
                    }                    
                }
            }
        }

        private void RemoveRedEffect(BuildingSlot slot) {
            if(slot!=null && slot.Building.animationShader!=null)
            {
                slot.Building.animationShader.PlayRedEffect(0);
            }           
        }

        /// <summary>
        /// Notifies OnStopMovingSlot. After a drag, an existing building (Id != -1) dropped on a
        /// buildable spot is committed and reselected. A blocked drop leaves the slot where it is
        /// and still moveable. A placeholder waits for the confirm button. A tap under 100 px on an
        /// existing building snaps it back if its spot is blocked, then deselects it.
        /// </summary>
        private void EndBuildingMovement() {
            if (moveableSlot != null) {
                if (moveableSlot.OnStopMovingSlot != null) {
                    moveableSlot.OnStopMovingSlot(moveableSlot.SlotVO);
                }
                int size = moveableSlot.BuildingVO.BuildingTemplate.Size;
                Vector3 position = ComputeTransformToSlotCoords(moveableSlot.transform.position, size);
                if (slotInMovement) {
                    if (moveableSlot.SlotVO.Id != -1)
                    {
                        if (mapModel.IsBuildable(position.x, position.y, position.z, moveableSlot.BuildingVO.BuildingTemplate.Size, new List<int> { moveableSlot.SlotVO.Id }, moveableSlot.BuildingVO.Type))
                        {
                            // Only x and z are compared. Dropping on the same cell sends no move
                            // request but still plays the drop effect and reselects.
                            if (position.x != moveableSlot.SlotVO.GetX || position.z != moveableSlot.SlotVO.GetZ)
                            {
                                var data = new MoveBuildingRequestVO(moveableSlot.SlotVO.Id, position.x, position.y, position.z);
                                moveBuildingCommand.Fire(data);
                                moveableSlot.SlotVO.GetX = position.x;
                                moveableSlot.SlotVO.GetY = position.y;
                                moveableSlot.SlotVO.GetZ = position.z;
                                // SlotVO and the map model are updated locally right after firing
                                // the request, so later snap-backs use the new cell.
                                mapModel.CreateOrUpdateSlot(moveableSlot.SlotVO);
                            }
                            purchaseBuildingParticles.transform.position = moveableSlot.transform.position;
                            purchaseBuildingParticles.Play();
                            var slot = moveableSlot;
                            // moveableSlot must be null first, because OnBuildingSlotSelected only
                            // selects and makes the slot moveable again when nothing is moveable.
                            SetMoveableSlot(null);
                            OnBuildingSlotSelected(slot, true);

                            audioManager.PlaySound(AudioList.BuildingDrop);
                        }
                    }  
                    slotInMovement = false;
                    cameraController.DoLock(false);
                }
                else if (Vector3.Distance(startInput, Input.mousePosition) < CLIC_INPUT_DISTANCE && moveableSlot.SlotVO.Id != -1) {
                    if (!mapModel.IsBuildable(position.x, position.y, position.z, size, new List<int> { moveableSlot.SlotVO.Id }, moveableSlot.BuildingVO.Type)) {
                        Vector3 pos = ComputeSlotCoordsToTransform(moveableSlot.SlotVO.GetX, moveableSlot.SlotVO.GetY, moveableSlot.SlotVO.GetZ, size, new List<int> { moveableSlot.SlotVO.Id });
                        moveableSlot.transform.position = pos;
                    }
                    SetMoveableSlot(null);
                    BuildingSelection(null);
                }
            }
        }

        private Vector3 GetSlotCoordsHit() {
            Vector3 pos = cameraController.GetWorldPoint();
            var posY = pos.y > 0.6 ? 1f : 0.5f;
            return new Vector3(Mathf.Round(pos.x), posY, Mathf.Round(pos.z));
        }

        /// <summary>
        /// Rounds x and z to the nearest integer and snaps y to 1 above 0.6, otherwise 0.5. For
        /// example, (3.4, 0.8, 7.6) becomes (3, 1, 8).
        /// </summary>
        private Vector3 GetSlotCoordsHit(string layer) {
            Vector3 pos = cameraController.GetWorldPoint(layer);
            var posY = pos.y > 0.6 ? 1f : 0.5f;
            return new Vector3(Mathf.Round(pos.x), posY, Mathf.Round(pos.z));
        }

        /// <summary>
        /// Subtracts (size - 1) / 2 from x and z of moveableSlot's transform, so moveableSlot must
        /// be set. For size 3, centre (5, y, 7) gives corner (4, y, 6). Size 1 leaves the values
        /// unchanged.
        /// </summary>
        private Vector3 ComputeTransformToSlotCoords(Vector3 position, int buildingSize) {
            float middle = (float)(buildingSize - 1) / 2f;
            return new Vector3(moveableSlot.transform.position.x - middle, moveableSlot.transform.position.y, moveableSlot.transform.position.z - middle);
        }

        /// <summary>
        /// The inverse of the corner conversion. It adds (size - 1) / 2 to x and z and takes y from
        /// the map view's height at that footprint.
        /// </summary>
        private Vector3 ComputeSlotCoordsToTransform(float slotX, float slotY, float slotZ, int size, List<int> slotsWhiteList) {
            float middle = (size - 1) / 2f;
            var x = slotX + middle; 
            var z = slotZ + middle;
            return new Vector3(x, mapView.GetYAtCoords(x, z, size, slotsWhiteList), z);
        }

        private void FocusCameraOnSlot(SlotVO vo) {
            cameraController.ZoomTo(0.75f);
            cameraController.SetTargetPosition(new Vector3(vo.GetX, 0, vo.GetZ));
        }

        /// <summary>
        /// Clears the red effect on both the new and old slot. The old slot's Clickable child goes
        /// back to "ClickableObject" and the new one's moves to "Selected", so only the moveable
        /// slot answers StartBuildingMovement's raycast. Tab switching stays locked while any slot
        /// is moveable. Every slot passed in needs a Building with a "Clickable" child.
        /// </summary>
        private void SetMoveableSlot(BuildingSlot slot) {
            RemoveRedEffect(slot);
            RemoveRedEffect(moveableSlot);
            if (moveableSlot != null) {
                moveableSlot.RemoveHighlight();
                moveableSlot.Building.gameObject.transform.Find("Clickable").gameObject.layer = LayerMask.NameToLayer("ClickableObject");
            }
            moveableSlot = slot;
            if (moveableSlot != null) {
                gameHudMediator.IsTabSwitchLocked = true;
                moveableSlot.Building.gameObject.transform.Find("Clickable").gameObject.layer = LayerMask.NameToLayer("Selected");
            } else {
                gameHudMediator.IsTabSwitchLocked = false;
            }
        }

        /// <summary>
        /// Any context menu selection only clears the outline, leaving selection and moveableSlot
        /// as they are.
        /// </summary>
        private void OnMenuContextuelSelection() {
            RemoveOutline();
        }
    }
}
