/*
 * Owns the colony map's lifetime and forwards most queries to CurrentMap, which is null until
 * BuildMap has run. After injection, BuildMap waits briefly, instantiates the map template and
 * initialises it. When the map reports ready, this view fires the ready signal, hooks camera
 * clicks, refreshes the camera constraint and spawns tombstones. A click either collects all
 * tombstones or selects the nearest slot. SetDestroyColony swaps buildings for ruin prefabs, and
 * the next SetActive(true) regenerates them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Zenject;
using DG.Tweening;
using Zendenor;

namespace BriroTia
{
    public class MapView : MonoBehaviour
    {
        [SerializeField] Transform healthBarRoot;

        [Inject] PlayerModel playerModel;
        [Inject] GameDataModel gameDataModel;
        [Inject] ServerModel serverModel;
        [Inject] ResourcesModel<ResourcesVO> resourcesModel;

        [Inject] DiContainer container;
        [Inject] GlobalResourcesManager resourcesManager;
        [Inject] MapSignal.TombestoneUpdateSignal TombestoneUpdatedTrigger;
        [Inject(Id = TabCamera.Colony)] CameraController cameraController;
        [Inject] MapModel mapModel;
        [Inject] MothershipModel mothershipModel;
        [Inject] Tombstone.Factory tombstoneFactory;
        [Inject] UISignal.DisplayMessageSignal displayMessageSignal;
        [Inject] CollectTombstonesCommand collectTombstonesCommand;

        [Inject] ModelSignal.MapModelSlotChangedSignal mapModelSlotChangedSignal;
        [Inject] MapSignal.MapReadySignal mapReadySignalTrigger;
        [Inject] MapSignal.BuildingSlotSelectedSignal buildingSlotSelectedSignalTrigger;
        [Inject] UISignal.ColonyDestroyedSignal colonyDestroyedSignalTrigger;
        [Inject] ColonyBuildingHealthBar.Factory buildingHealthBarFactory;

        /// <summary>
        /// Selection radius for slots without a building.
        /// </summary>
        public float spawnArea = 1f;

        /// <summary>
        /// Base regeneration duration; each regeneration shifts it by a random amount between -1
        /// and 1 seconds, and the shifts accumulate across regenerations.
        /// </summary>
        [SerializeField]
        float timeToRegenerate = 3f;

        List<Tombstone> tombstones;
        List<BuildingAndDestroyed> destroyedBuildings;

        public int NumberofTurretsAndTraps
        {
            get { return CurrentMap.GetBuildingTypeCount(BuildingType.Turret | BuildingType.Trap); }
        }

        /// <summary>
        /// Adds the first perk value of every ExpandColonyLimits level entry, e.g. values 5 and 3
        /// give 8, and 0 when there are none.
        /// </summary>
        public int MaxTurretsAllowed
        {
            get
            {
                var maxBuildableTraps = 0;
                var levels = mothershipModel.Get(PerkType.ExpandColonyLimits);
                foreach (var l in levels)
                {
                    maxBuildableTraps += l.CurrentLevel.PerkValues[0];
                }

                return maxBuildableTraps;
            }
        }

        public bool IsMaxBuildingreached()
        {
            // With no perk levels the limit is 0, so this is true even with zero turrets and
            // traps.
            return NumberofTurretsAndTraps >= MaxTurretsAllowed;
        }

        /// <summary>
        /// Gets a value indicating whether this building for this level is limited by the max amount that can be built
        /// </summary>
        public bool IsBuildingLimitReached(BuildingVO vo)
        {
            return mapModel.IsBuildingLimitReached(vo);
        }



        public MapBehaviour CurrentMap { get; private set; }

        [Inject]
        void Init()
        {
            tombstones = new List<Tombstone>();

            StartCoroutine(BuildMap());

            mapModelSlotChangedSignal += OnSlotChanged;

            destroyedBuildings = new List<BuildingAndDestroyed>();
        }

        void OnDestroy()
        {
            mapModelSlotChangedSignal -= OnSlotChanged;
            cameraController.ClickOnTheMap -= OnMapClicked;
        }

        /// <summary>
        /// For every slot whose building has a ruin prefab, places the ruin under the building's
        /// grandparent at the building's world position and hides the building. The pair is
        /// remembered until SetActive(true).
        /// </summary>
        public void SetDestroyColony()
        {
            if (CurrentMap != null && CurrentMap.Slots != null)
            {
                foreach (var t in CurrentMap.Slots)
                {
                    var building = t.Building;
                    if (building.BuildingVO.BuildingTemplate.DestroyedPrefabAssetId != -1)
                    {
                        var go = resourcesManager.GetResourceById<GameObject>(building.BuildingVO.BuildingTemplate.DestroyedPrefabAssetId);
                        GameObject instance = container.InstantiatePrefab(go);
                        instance.transform.SetParent(building.transform.parent.parent, false);
                        instance.transform.position = building.transform.position;
                        t.Building.gameObject.SetActive(false);

                        var pair = new BuildingAndDestroyed() {Building = building, DestroyedBuilding = instance};
                        destroyedBuildings.Add(pair);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a health bar, then tweens the defensive Amount from 1 up to its maximum. When the
        /// tween finishes, the ruin is hidden and the building pops back from scale 0 with a
        /// bounce. Regenerating the main building also fires the colony-destroyed signal with
        /// false.
        /// </summary>
        void StartBuildingRegeneration(BuildingAndDestroyed pair)
        {
            IDefensiveComponent defensiveComponent = pair.Building.GetComponent<IDefensiveComponent>();

            var healthBar = buildingHealthBarFactory.Create();
            healthBar.transform.SetParent(healthBarRoot, false);
            healthBar.Init(defensiveComponent, pair.Building.healthBarAnchor, cameraController.Camera);

            timeToRegenerate += Random.Range(-1f, 1f);
            DOTween.To((x) => { defensiveComponent.Amount = x; }, 1f, defensiveComponent.MaximumAmount, timeToRegenerate)

                .OnComplete(() =>
                {

                    pair.DestroyedBuilding.SetActive(false);

                    pair.Building.transform.localScale = Vector3.zero;
                    pair.Building.gameObject.SetActive(true);
                    pair.Building.transform.DOScale(1, 0.5f).SetEase(Ease.OutBounce);

                    if (pair.Building.buildingType == AttackTargetType.Main)
                    {
                        colonyDestroyedSignalTrigger.Fire(false);
                    }
                });
        }

        IEnumerator BuildMap()
        {
            yield return new WaitForSeconds(0.1f);

            var mapGo = container.InstantiatePrefab(resourcesManager.AssetResources.MapTemplate.gameObject);

            //Get from userModel terrain data to build map
            CurrentMap = mapGo.GetComponent<MapBehaviour>();
            // Subscribed before Init because Init raises OnMapCreated synchronously at its end.
            CurrentMap.OnMapCreated += OnMapCreated;

            var envVO = gameDataModel.EnvironmentModel.Get(playerModel.EnvironmentId);

            CurrentMap.Init(mapModel.UserMap, envVO);
        }

        void OnMapCreated()
        {
            // Unsubscribes itself so this setup runs only once per map.
            CurrentMap.OnMapCreated -= OnMapCreated;

            mapReadySignalTrigger.Fire();

            cameraController.ClickOnTheMap += OnMapClicked;

            ConstraintToMapSize constraintToMapSize = cameraController.GetComponent<ConstraintToMapSize>();

            if (constraintToMapSize != null)
            {
                StartCoroutine(constraintToMapSize.Refresh(CurrentMap));
            }

            CreateTombstones(CurrentMap.tombstones);
        }

        /// <summary>
        /// A click inside any tombstone's collider collects all tombstones unless the Soft2
        /// resource is full, in which case only a message is shown. Any other click selects the
        /// nearest slot, which may be null.
        /// </summary>
        void OnMapClicked(Vector3 pos)
        {
            bool tombstoneClicked = false;

            foreach (var tombstone in tombstones)
            {
                if (tombstone.boxCollider.bounds.Contains(pos))
                {
                    tombstoneClicked = true;
                    break;
                }
            }

            if (tombstoneClicked)
            {
                if (resourcesModel.IsResourcesMaxed(ResourceType.Soft2))
                {
                    displayMessageSignal.Fire("RC_NEGATIVE_ALERT_037".ToLocalizedString(), MessageType.Negative);
                    return;
                }

                CollectTombstones();
            }
            else
            {
                var building = CurrentMap.FindNeareastBuilding(pos, spawnArea, false);

                buildingSlotSelectedSignalTrigger.Fire(building, false);
            }
        }



        public bool IsTombstonesToRecolt()
        {
            if (CurrentMap != null && CurrentMap.tombstones != null)
            {
                return CurrentMap.tombstones.Count > 0;
            }
            return false;
        }

        void CreateTombstones(IList<TombstoneVO> vos)
        {
            foreach (var vo in vos)
            {
                var tombstone = tombstoneFactory.Create();
                // Tombstones are parented to this view rather than to the map.
                tombstone.transform.parent = transform;
                tombstone.transform.position = new Vector3(vo.GetX, vo.GetY, vo.GetZ);
                tombstones.Add(tombstone);
            }
        }



        void CollectTombstones()
        {
            // The collect command goes first. Then both the visual list and the map's list are
            // cleared before the update signal, so listeners see no tombstones left.
            collectTombstonesCommand.Fire(null);

            foreach (var t in tombstones)
            {
                t.Collect();
            }
            tombstones.Clear();

            CurrentMap.tombstones.Clear();
            TombestoneUpdatedTrigger.Fire();
        }

        void OnSlotChanged(SlotVO slot)
        {
            if (CurrentMap != null && CurrentMap.Slots != null)
            {
                foreach (var t in CurrentMap.Slots)
                {
                    // Every slot with the changed id gets the new VO and is refreshed.
                    if (t.SlotVO.Id == slot.Id)
                    {
                        t.SlotVO = slot;
                        t.Refresh();
                    }
                }
            }
            else
            {
                Debug.LogWarning("Current map is null or its slots are null");
            }
        }

        public void RemoveSlot(BuildingSlot slot)
        {
            CurrentMap.RemoveSlot(slot);
        }

        public BuildingSlot CreateSlot(int id, float slotX, float slotY, float slotZ, int level, int stoneId = 0, float stoneActiveTime = 0,
            int stoneLevel = 0)
        {
            // The new SlotVO uses the given coordinates, id, level and stone values, with fixed
            // values for the other arguments.
            var slot = new SlotVO(slotX, slotY, slotZ, id, -1, level, -1, 0, stoneId, stoneActiveTime, stoneLevel);
            return CurrentMap.CreateSlot(slot);
        }

        public void ShowGrid(bool value, BuildingType buildingType = BuildingType.None)
        {
            if (CurrentMap != null)
            {
                CurrentMap.ShowGrid(value, buildingType);
            }
        }

        /// <summary>
        /// Uses exact float matches, checking terrain tiles first and then wall tiles, and yields
        /// -1 when neither matches. An occupied footprint adds 1.1: terrain y 0 gives 1.1, while no
        /// tile gives 0.1.
        /// </summary>
        public float GetYAtCoords(float x, float z, int size, List<int> slotsWhiteList)
        {
            float yGround = -1f;
            foreach (var v in mapModel.Terrain)
            {
                if (x == v.x && z == v.z)
                {
                    yGround = v.y;
                    break;
                }
            }

            if (yGround == -1f)
            {
                foreach (var v in mapModel.Wall)
                {
                    if (x == v.x && z == v.z)
                    {
                        yGround = v.y;
                        break;
                    }
                }
            }

            if (mapModel.IsBuildingAtThisCoords(x, z, size, slotsWhiteList))
            {
                yGround += 1.1f;
            }

            return yGround;
        }

        /// <summary>
        /// Does nothing before the map exists. Activating starts regeneration of every stored ruin
        /// and empties the list; the map object is toggled in both cases.
        /// </summary>
        public void SetActive(bool value)
        {
            if (CurrentMap != null)
            {
                if (value)
                {
                    if (destroyedBuildings != null)
                    {
                        foreach (var t in destroyedBuildings)
                        {
                            StartBuildingRegeneration(t);
                        }

                        destroyedBuildings.Clear();
                    }
                }

                CurrentMap.gameObject.SetActive(value);
            }

        }

        public void BuildNavMesh()
        {
            CurrentMap.Scan();
        }

        public IList<BuildingSlot> GetSlots()
        {
            return CurrentMap.Slots;
        }

        public BuildingSlot GetSlot(SlotVO slotVO)
        {
            for (int i = 0; i < CurrentMap.Slots.Count; i++)
            {
                // Matches with ==, so the given SlotVO is compared against each slot's SlotVO
                // field.
                if (CurrentMap.Slots[i].SlotVO == slotVO)
                    return CurrentMap.Slots[i];
            }

            return null;
        }

        public BuildingSlot GetSlot(Vector3 pos, int layer)
        {
            return CurrentMap.FindNeareastBuilding(pos, spawnArea, false, layer);
        }

        /// <summary>
        /// Pairs a hidden building with the ruin object shown in its place.
        /// </summary>
        struct BuildingAndDestroyed
        {
            public BuildingAI Building;
            public GameObject DestroyedBuilding;
        }
    }
}
