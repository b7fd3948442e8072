/*
 * Builds and runs the home-tab mothership scene: at injection it instantiates the mothership
 * prefab, places one structure prefab per ordered template on matching structure and camera
 * anchors, creates a status widget for each, bakes the nav mesh and spawns patrolling minions
 * along the structures' waypoints. Map clicks from the camera controller reach OnClick, which
 * hit-tests structure bounds and either fires a claim command or selects a structure through
 * SelectStructure, which opens the context menu. The context menu's callbacks fire panel commands
 * and then clear the selection. currentMothershipStructureId is the selection state shared by
 * OnClick and SelectStructure, with -1 meaning none. Update drives engine volume and random sounds
 * only while showUI is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class MothershipPanel : MonoBehaviour
    {
        [Inject] private GameDataModel gameDataModel;
        [Inject] private ServerModel serverModel;
        [Inject] private MothershipModel mothershipModel;
        [Inject] private PlayerModel playerModel;
        [Inject] private GlobalResourcesManager globalResourcesManager;
        [Inject] private PatrolMinionManager patrolMinionManager;

        /// <summary>
        /// Subscribed to in Init and unsubscribed in OnDestroy; its local z position and Z borders
        /// set the engine loop volume.
        /// </summary>
        [Inject(Id = TabCamera.Home)] private CameraController cameraController;

        [Inject] private ShowSpeedUpStructureSmallContentCommand showSpeedUpStructureSmallContentCommand;
        [Inject] private ShowMothershipStuctureInfoPanelContentCommand showMothershipStuctureInfoPanelContentCommand;
        [Inject] private ShowMothershipSubStuctureInfoPanelContentCommand showMothershipSubStuctureInfoPanelContentCommand;
        [Inject] private ClaimMothershipStructureUpgradeCommand claimMothershipStructureUpgradeCommand;
        [Inject] private ShowMothershipCategoryStuctureInfoPanelContentCommand showMothershipCategoryStuctureInfoPanelContentCommand;
        [Inject] private ContextMenu contextMenu;
        [Inject] private AudioManager audioManager;
        [Inject] private UISignal.DisplayMessageSignal displayMessageSignal;
        [Inject] private TextureRenderSystem textureRenderSystem;

        [Inject]
        public StructureStatusInfosComponent.Factory structureStatusInfosComponentFactory;

        [SerializeField] Transform screenSpaceCanvas;
        [SerializeField] private Transform mothershipRoot;

        [SerializeField] private int nbPatrollingMinion;
        [SerializeField] private Transform patrollingMinionRoot;
        public Transform PatrollingMinionRoot { get{ return patrollingMinionRoot; } private set { patrollingMinionRoot = value; } }

        [SerializeField] private Transform contextMenuContainer;
        /// <summary>
        /// Evaluated with the camera's z normalised between ZBorderMin and ZBorderMax, so the
        /// curve's time 0 is the min border and time 1 the max border.
        /// </summary>
        [SerializeField] private AnimationCurve engineSFXDistanceToVolume;

        /// <summary>
        /// Passed with maxSFXDelay to the integer overload of Random.Range, whose upper bound is
        /// exclusive: min 3 and max 8 give delays of 3 to 7 seconds.
        /// </summary>
        [SerializeField, Tooltip("Min delay in s between random sfx")]
        private int minSFXDelay;

        [SerializeField, Tooltip("Max delay in s between random sfx")]
        private int maxSFXDelay;


        /// <summary>
        /// Keyed by structure template Id, with one entry for every placed structure even when it
        /// has no renderer, so OnMothershipChanged refreshes all of them.
        /// </summary>
        private Dictionary<int, StructureStatusInfosComponent> structureStatusInfos;
        private MothershipComponent mothership;
        /// <summary>
        /// Holds only structures whose prefab has a MothershipStructureRenderer; it is the set
        /// OnClick hit-tests and SelectStructure highlights, and cameraAnchors uses the same keys.
        /// </summary>
        private Dictionary<int, MothershipStructureRenderer> mothershipStructuresDict;
        private Dictionary<int, Transform> cameraAnchors;
        private bool showUI;
        private Transform[] structuresAnchors;
        private NavMeshSurface navMeshSurface;
        public MothershipModel MothershipModel { get { return mothershipModel; } }
        public ServerModel ServerModel { get { return serverModel; } }

        private MothershipStructureTemplateVO resourceStructureTemplateVO;
        private Transform resourceTransform;
        public const int RenderTextureSize = 256;
        /// <summary>
        /// Changed only by SelectStructure; -1 means no structure is selected and the context menu
        /// is hidden.
        /// </summary>
        private int currentMothershipStructureId = -1;
        private float randomSFXTimer = -1.0f;

        /// <summary>
        /// Counts down by frame time and, when it goes below zero, plays one random mothership
        /// sound and draws the next delay.
        /// </summary>
        private void RandomSfxUpdate()
        {
            randomSFXTimer -= Time.deltaTime;
            if (randomSFXTimer < 0.0f)
            {
                randomSFXTimer = UnityEngine.Random.Range(minSFXDelay, maxSFXDelay);
                audioManager.PlaySound(AudioList.MothershipRandomSFX);
            }
        }


        private IEnumerator PlayAudio()
        {
            yield return null;
        }

        void Update()
        {
            if (showUI)
            {
                float currentZ = cameraController.transform.localPosition.z;
                // Normalises the zoom: with ZBorderMin -20, ZBorderMax -5 and z -10, t = 10 / 15 ≈
                // 0.67. Positions past the borders give t outside 0..1 and are left to the curve.
                float t = (currentZ - cameraController.ZBorderMin) / (cameraController.ZBorderMax - cameraController.ZBorderMin);
                audioManager.ChangeVolume(engineSFXDistanceToVolume.Evaluate(t), AudioList.MothershipEngineLoop);
                RandomSfxUpdate();
            }
        }

        private void OnDestroy()
        {
            // Detaches from the camera's click event so clicks are not delivered to a destroyed
            // panel.
            cameraController.ClickOnTheMap -= OnClick;
        }

        /// <summary>
        /// Runs when Zenject injects this component, after the fields above are filled, so every
        /// injected dependency is available here.
        /// </summary>
        [Inject]
        private void Init()
        {
            showUI = true;
            // The context menu callbacks are wired before any structure can be clicked and the
            // menu opened.
            contextMenu.ShowStructures = ShowInfo;
            contextMenu.ShowBuildings = ShowUpgrade;
            contextMenu.ShowSubStructures = ShowSubStructures;
            contextMenu.OnSpeedUpClick = OnSpeedUpClick;

            // Primes the countdown so the first random sound also waits a random delay rather than
            // playing on the first frame.
            randomSFXTimer = UnityEngine.Random.Range(minSFXDelay, maxSFXDelay);
            mothershipStructuresDict = new Dictionary<int, MothershipStructureRenderer>();
            GameObject prefab = globalResourcesManager.GetResourceById<GameObject>(gameDataModel.GameConfigs.MothershipAssetId);
            GameObject go = Instantiate(prefab, mothershipRoot, false);
            
            go.transform.SetAsFirstSibling();
            mothership = go.GetComponent<MothershipComponent>();
            structureStatusInfos = new Dictionary<int, StructureStatusInfosComponent>();

            structuresAnchors = new Transform[mothership.StructuresContainer.childCount];
            for (int i = 0; i < structuresAnchors.Length; i++)
            {
                structuresAnchors[i] = mothership.StructuresContainer.GetChild(i);
            }

            // This local array shadows the field of the same name; the field, a dictionary by
            // template Id, is filled below through this.cameraAnchors.
            Transform[] cameraAnchors = new Transform[mothership.CameraAnchorsContainer.childCount];

            for (int i = 0; i < cameraAnchors.Length; i++)
            {
                cameraAnchors[i] = mothership.CameraAnchorsContainer.GetChild(i);
            }

            cameraController.ClickOnTheMap += OnClick;

            // Advances only for templates that have an asset, so templates with AssetResourceId -1
            // take no anchor: A (asset), B (-1), C (asset) put A on anchor 0 and C on anchor 1.
            int anchorIndex = 0;
            IList<Transform> WaypointsTransform = new List<Transform>();
            IList<MothershipStructureTemplateVO> structures = mothershipModel.GetOrderedMothershipStructures();
            this.cameraAnchors = new Dictionary<int, Transform>();
            foreach (MothershipStructureTemplateVO structureTemplateVO in structures)
            {
                if (structureTemplateVO.AssetResourceId != -1)
                {
                    // Either check stops placing all remaining templates; structures already
                    // placed stay, and the rest of Init still runs.
                    if (anchorIndex >= mothership.StructuresContainer.childCount)
                    {
                        Debug.LogWarning("Abort creating mothership - Not enough structures anchors");
                        break;
                    }

                    if (anchorIndex >= mothership.CameraAnchorsContainer.childCount)
                    {
                        Debug.LogWarning("Abort creating mothership - Not enough camera anchors");
                        break;
                    }
                    Transform anchor = structuresAnchors[anchorIndex];
                    Transform cameraAnchor = cameraAnchors[anchorIndex];

                    GameObject structure = Instantiate(
                        globalResourcesManager.GetResourceById<GameObject>(structureTemplateVO.AssetResourceId),
                        anchor);

                    // Zeroes the local position so the structure sits exactly on its anchor.
                    structure.transform.localPosition = Vector3.zero;
                    MothershipStructureRenderer mothershipStructureRenderer = structure.GetComponentInChildren<MothershipStructureRenderer>();

                    StructureStatusInfosComponent structureStatusInfo = structureStatusInfosComponentFactory.Create();
                    // Parented with worldPositionStays false so the widget keeps its own local
                    // layout inside the screen-space canvas.
                    structureStatusInfo.transform.SetParent(screenSpaceCanvas, false);
                    structureStatusInfo.Init(mothershipStructureRenderer);
                    // Dictionary.Add throws on a duplicate key, so each template Id may appear
                    // only once in the ordered list.
                    structureStatusInfos.Add(structureTemplateVO.Id, structureStatusInfo);

                    // Patrol waypoints come from the structure's TransformList entries when it has
                    // one; otherwise the structure root itself becomes the only waypoint.
                    TransformList t = structure.GetComponent<TransformList>();
                    if (t != null)
                    {
                        for (int i = 0; i < t.transformList.Count; i++)
                        {
                            WaypointsTransform.Add(t.transformList[i]);
                        }
                    }
                    else
                    {
                        WaypointsTransform.Add(structure.transform);
                    }

                    // A structure without a renderer cannot be clicked, selected or given a camera
                    // anchor, yet anchorIndex still advances, so its anchor slot is consumed.
                    if (mothershipStructureRenderer != null)
                    {
                        mothershipStructuresDict.Add(structureTemplateVO.Id, mothershipStructureRenderer);
                        this.cameraAnchors.Add(structureTemplateVO.Id, cameraAnchor);
                    }
                    else
                    {
                        Debug.LogWarning(structureTemplateVO.Name + " structure have no collider");
                    }
                    
                    ++anchorIndex;
                }
            }

            // First refresh of the status widgets; it needs structureStatusInfos to be filled by
            // the loop above.
            OnMothershipChanged();

            textureRenderSystem.RegisterCamera("MothershipRoom", mothership.Camera.GetComponent<Camera>());

            // The nav mesh is baked before minions are spawned so they have a surface to walk on.
            BuildMothershipNavMesh(go);
            // Receives whatever the manager assigns; as a local it is not kept beyond Init.
            Action despawnPatrollingMinions = null;
            patrolMinionManager.SpawnPatrollingMinionWithTargets(ref WaypointsTransform,
                gameDataModel.GameConfigs.PatrolMinionConfigVO.MothershipMinionId, gameDataModel.GameConfigs.PatrolMinionConfigVO.NbMinionInMothership, ref despawnPatrollingMinions, root:patrollingMinionRoot);

            // Starts in the Home tab state, which resets the camera and shows the mothership,
            // minions and status canvas.
            OnSelectTab(TabName.Home);
        }

        /// <summary>
        /// Recomputes the upgradable flag for every status widget. A level-0 structure is never
        /// flagged here. A built structure is flagged if its current level can be upgraded or, for
        /// an UnlockStructure perk, if any structure in the category named by PerkValue can be.
        /// </summary>
        public void OnMothershipChanged()
        {
            foreach (KeyValuePair<int, StructureStatusInfosComponent> mothershipStructurePair in structureStatusInfos)
            {
                MothershipStructureLevelVO levelVO = mothershipModel.Get(mothershipStructurePair.Key);
                bool isUpgradable = false;

                if (levelVO.Level > 0)
                {
                    MothershipStructureVO currentLevel = levelVO.StructureTemplate.Levels[levelVO.Level];
                    isUpgradable = mothershipModel.IsUpgradable(currentLevel.Id, levelVO.TemplateId);
                    if (isUpgradable == false && levelVO.StructureTemplate.PerkType == PerkType.UnlockStructure)
                    {
                        IList<MothershipStructureLevelVO> structures =
                            mothershipModel.GetCategoryStructures(levelVO.StructureTemplate.PerkValue);

                        foreach (MothershipStructureLevelVO category in structures)
                        {
                            // A category member still at level 0 is checked with -1 as its current
                            // level Id, since it has no level entry yet.
                            if (mothershipModel.IsUpgradable(category.Level == 0 ? -1 :
                                    mothershipModel.GetStructure(category.TemplateId).Levels[category.Level].Id,
                                    category.TemplateId))
                            {
                                isUpgradable = true;
                                break;
                            }
                        }
                    }
                }

                // Applied last so it overrides any earlier result: a town hall whose PerkValues[0]
                // is 5 is not flagged while the player is level 4.
                if (levelVO.StructureTemplate.PerkType == PerkType.TownHall &&
                    levelVO.CurrentLevel.PerkValues[0] > playerModel.Level.Value)
                {
                    isUpgradable = false;
                }

                structureStatusInfos[mothershipStructurePair.Key].Refresh(levelVO, isUpgradable);
            }
        }

        /// <summary>
        /// Takes a world position from the camera's click event. The currently selected structure
        /// is skipped, so clicking it again (with no other bounds containing the point) ends in
        /// SelectStructure(-1), which toggles the selection off.
        /// </summary>
        public void OnClick(Vector3 position)
        {
            foreach (KeyValuePair<int, MothershipStructureRenderer> s in mothershipStructuresDict)
            {
                if (s.Value.Bounds.Contains(position) && currentMothershipStructureId != s.Key)
                {
                    MothershipStructureLevelVO levelVO = mothershipModel.Get(s.Key);

                    // Level 0 means not yet built: the click claims it only when the town hall
                    // level reaches MinCoreLevel, otherwise it shows a message formatted with that
                    // level.
                    if (levelVO.Level == 0)
                    {
                        if (mothershipModel.GetTownHallLevel() >= levelVO.StructureTemplate.MinCoreLevel)
                        {
                            claimMothershipStructureUpgradeCommand.Fire(
                                new ClaimMothershipUpgradeServiceRequestVO(levelVO.TemplateId, false));

                            SelectStructure(-1);
                        }
                        else
                        {
                            displayMessageSignal.Fire(string.Format("RC_NEGATIVE_ALERT_019".ToLocalizedString(), levelVO.StructureTemplate.MinCoreLevel),
                                MessageType.Negative);
                        }
                    }
                    else if (levelVO.StructureTemplate.PerkType == PerkType.UnlockStructure &&
                             levelVO.StructureTemplate.PerkValue != -1)
                    {
                        // Only the first category member with a finished upgrade is claimed per
                        // click; the structure's own finished upgrade and then selection are
                        // reached only when none is found.
                        var categoryStructures = mothershipModel.GetCategoryStructures(levelVO.StructureTemplate.PerkValue);
                        foreach (MothershipStructureLevelVO structure in categoryStructures)
                        {
                            // An upgrade counts as finished when the structure is Upgrading and
                            // its end time is at or before the server's UTC time.
                            if (structure.Status == MothershipStructureStatus.Upgrading &&
                                structure.EndUpgradeTime <= serverModel.UTCTime.Value)
                            {
                                claimMothershipStructureUpgradeCommand.Fire(
                                    new ClaimMothershipUpgradeServiceRequestVO(structure.TemplateId, false));

                                SelectStructure(-1);
                                return;
                            }
                        }

                        if (levelVO.Status == MothershipStructureStatus.Upgrading &&
                            levelVO.EndUpgradeTime <= serverModel.UTCTime.Value)
                        {
                            claimMothershipStructureUpgradeCommand.Fire(
                                new ClaimMothershipUpgradeServiceRequestVO(levelVO.TemplateId, false));

                            SelectStructure(-1);
                            return;
                        }

                        SelectStructure(s.Key);
                    }
                    else
                    {
                        if (levelVO.Status == MothershipStructureStatus.Upgrading &&
                            levelVO.EndUpgradeTime <= serverModel.UTCTime.Value)
                        {
                            claimMothershipStructureUpgradeCommand.Fire(
                                new ClaimMothershipUpgradeServiceRequestVO(levelVO.TemplateId, false));
                            SelectStructure(-1);
                            return;
                        }

                        SelectStructure(s.Key);
                    }

                    // The first structure whose bounds contain the point handles the click; with
                    // overlapping bounds, dictionary enumeration order decides.
                    return;
                }
            }

            // Reached when no structure other than the selected one contains the point, so the
            // selection is cleared and the menu hidden.
            SelectStructure(-1);
        }

        /// <summary>
        /// Any id other than -1 must be a key of mothershipStructuresDict, or the indexer throws
        /// KeyNotFoundException; OnClick passes only such keys. The previous highlight is removed
        /// before the new one is stored and shown.
        /// </summary>
        private void SelectStructure(int structureId)
        {
            // Looked up before the -1 check, but the result is only used to open the menu for a
            // real selection.
            MothershipStructureLevelVO levelVO = mothershipModel.Get(structureId);
            if (currentMothershipStructureId != -1)
            {
                mothershipStructuresDict[currentMothershipStructureId].Select(false);
            }

            currentMothershipStructureId = structureId;

            if (structureId != -1)
            {
                mothershipStructuresDict[currentMothershipStructureId].Select(true);
                contextMenu.ShowMothershipContextMenu(levelVO);
            }
            else
            {
                contextMenu.HideMenu();
            }
        }

        /// <summary>
        /// Home restores the scene and re-homes the context menu; any other tab clears the
        /// selection, stops the audio updates in Update and hides the status canvas.
        /// </summary>
        public void OnSelectTab(Ref<TabName> index)
        {
            if ((TabName) index == TabName.Home)
            {
                CoroutineHelper.Instance.StartCoroutine(PlayAudio());
                cameraController.ResetPosition();
                // The injected context menu is moved under this panel's container and
                // reinitialised for Home before it can be shown here.
                contextMenu.transform.SetParent(contextMenuContainer, false);
                contextMenu.Init(TabName.Home);
                showUI = true;

                cameraController.gameObject.SetActive(true);
                mothership.gameObject.SetActive(true);
                patrollingMinionRoot.gameObject.SetActive(true);
                screenSpaceCanvas.gameObject.SetActive(true);
            }
            else
            {
                SelectStructure(-1);
                showUI = false;

                screenSpaceCanvas.gameObject.SetActive(false);
                if ((TabName) index == TabName.Home)
                {
                    cameraController.gameObject.SetActive(false);
                    mothership.gameObject.SetActive(false);
                    patrollingMinionRoot.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Each context menu callback fires its panel command and then clears the selection, which
        /// also hides the menu.
        /// </summary>
        private void ShowInfo(MothershipStructureLevelVO vo)
        {
            showMothershipCategoryStuctureInfoPanelContentCommand.Fire(vo);
            SelectStructure(-1);
        }

        private void ShowUpgrade(MothershipStructureLevelVO vo)
        {
            // Only idle structures open the panel; otherwise nothing happens and the structure
            // stays selected.
            if (vo.Status == MothershipStructureStatus.Idle)
            {
                showMothershipStuctureInfoPanelContentCommand.Fire(vo);
                SelectStructure(-1);
            }
        }

        private void ShowSubStructures(MothershipStructureLevelVO vo)
        {
            if (vo.Status == MothershipStructureStatus.Idle)
            {
                showMothershipSubStuctureInfoPanelContentCommand.Fire(vo);
                SelectStructure(-1);
            }
        }

        private void OnSpeedUpClick(MothershipStructureLevelVO structureLevelVO)
        {
            // Passes the remaining time, end time minus server UTC: an upgrade ending at 1000 with
            // the server at 940 sends 60, in the model's time units.
            showSpeedUpStructureSmallContentCommand.Fire(structureLevelVO.EndUpgradeTime - serverModel.UTCTime.Value, structureLevelVO.TemplateId);
            SelectStructure(-1);
        }

        /// <summary>
        /// Bakes the mothership's NavMeshSurface first, then deactivates every object on the
        /// NavMesh layer under the given object, so those objects can shape the bake without
        /// staying active afterwards. The order matters: deactivating them first would leave them
        /// out of the bake.
        /// </summary>
        private void BuildMothershipNavMesh(GameObject gameobjectToConstruct)
        {
            if (mothership != null)
            {
                navMeshSurface = mothership.GetComponentInChildren<NavMeshSurface>();

                if (navMeshSurface != null)
                {
                    navMeshSurface.BuildNavMesh();
                }
                else
                {
                    Debug.LogError("NavMeshSurface missing on the mothership");
                }
            }

            IList<GameObject> navMeshList = new List<GameObject>();

            GetGameObjectsByLayer(gameobjectToConstruct, "NavMesh", ref navMeshList);

            for (int i = 0; i < navMeshList.Count; i++)
            {
                navMeshList[i].SetActive(false);
            }

            navMeshList.Clear();
        }

        /// <summary>
        /// Depth-first walk that collects every descendant whose layer name matches, adding a
        /// child's descendants before the child itself; the parent passed in is never checked.
        /// </summary>
        private void GetGameObjectsByLayer(GameObject parent, string layer, ref IList<GameObject> gameObjectLayerList)
        {
            if (gameObjectLayerList == null)
            {
                gameObjectLayerList = new List<GameObject>();
            }

            for (int i = 0; i < parent.transform.childCount; i++)
            {
                Transform child = parent.transform.GetChild(i);

                if (child.childCount > 0) //enter only if there are children
                {
                    GetGameObjectsByLayer(child.gameObject, layer, ref gameObjectLayerList);
                }

                if (LayerMask.LayerToName(child.gameObject.layer) == layer)
                {
                    gameObjectLayerList.Add(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Moves the room camera under the anchor for a known structure id, with worldPositionStays
        /// false so it takes the anchor's local pose; for -1 or an unknown id the parent is kept,
        /// but the active state is still applied.
        /// </summary>
        public void OnSetRoomCameraAnchor(Ref<bool> enabled, Ref<int> id)
        {
            if (id != -1 && cameraAnchors.TryGetValue(id, out var anchor))
            {
                mothership.Camera.SetParent(anchor, false);
            }

            mothership.Camera.gameObject.SetActive(enabled);
        }
    }
}
