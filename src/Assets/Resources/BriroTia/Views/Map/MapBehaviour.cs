/*
 * Builds the playable map from a user map and environment data. Init passes the wall, terrain and
 * path to a MapBuilder, puts the resulting meshes on the terrain, grid, collider and navmesh
 * components, places ramps and weighted props, and loads an optional frame scene. It then creates
 * one slot object per SlotVO and wires up building destruction. The Buildings and Slots lists are
 * the shared state that the queries and the slot-signal handlers read and change. Slots is null
 * until CreateBuildings runs, so Init must run before most other members; Scan is kept separate
 * and rebuilds both navmeshes on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using Zenject;
using Zendenor;
using System.Collections;
using Random = UnityEngine.Random;

namespace BriroTia
{
    public class MapBehaviour : MonoBehaviour
    {
        public List<BuildingAI> Buildings { get; private set; }
        public List<BuildingSlot> Slots { get; private set; }
        /// <summary>
        /// Filled from the user map in Init; MapView clears this same list when tombstones are
        /// collected.
        /// </summary>
        public IList<TombstoneVO> tombstones { get; set; }
        public UserMapVO UserMap { get; set; }
        public float MapSize { get { return mapSize; } }

        [Inject] DiContainer container;
        [Inject] GlobalResourcesManager globalResourcesManager;
        [Inject] GameDataModel gameDataModel;

        [Inject] BuildingSlot.Factory buildingSlotFactory;
        [Inject] GlobalResourcesManager resourcesManager;

        [Inject] ModelSignal.MapModelSlotCreateSlotSignal mapModelSlotCreateSlotSignal;
        [Inject] ModelSignal.MapModelSlotChangedSignal mapModelSlotChangedSignal;
        [Inject] ModelSignal.MapModelSlotDeletedSignal mapModelSlotDeletedSignal;
        [Inject] MapSignal.TombestoneUpdateSignal TombestoneUpdateTrigger;

        [SerializeField] NavMeshSurface pathfinding;
        [SerializeField] NavMeshSurface flyingPathfinding;

        [SerializeField] MeshCollider meshCollider;
        [SerializeField] MeshCollider meshColliderPanning;

        [SerializeField] MeshRenderer terrainMesh;
        [SerializeField] MeshRenderer gridMesh;
        [SerializeField] MeshRenderer onPathGridMesh;
        [SerializeField] MeshRenderer offPathGridMesh;

        [SerializeField] Transform propsContainer;

        Transform TowersRoot;

        public Action OnMapCreated;
        Color originalGridColor;
        Color gridDisableColor;
        /// <summary>
        /// Zero until Init copies the builder's size.
        /// </summary>
        float mapSize;
        EnvironmentVO environmentVO;
        RNGManager propsRandom;
        /// <summary>
        /// Copy of the builder's path points, handed to Ragna defensive components in
        /// CreateBuildings, so it must be filled before buildings are created.
        /// </summary>
        List<Vector3> path;

        /// <summary>
        /// Init only assigns the source meshes to the surfaces' colliders and never builds them, so
        /// callers such as MapView.BuildNavMesh trigger the walking and flying builds here.
        /// </summary>
        public void Scan()
        {
            pathfinding.BuildNavMesh();
            flyingPathfinding.BuildNavMesh();
        }

        public void Init(UserMapVO map, EnvironmentVO environmentVO)
        {
            UserMap = map;

            this.environmentVO = environmentVO;

            // The root is found by tag once and cached; if no object carries the tag, the chained
            // .transform throws.
            if (TowersRoot == null)
            {
                TowersRoot = GameObject.FindGameObjectWithTag("TowerRoot").transform;
            }

            // GetMapBuilderTiles reads environmentVO, so the field assignment above has to come
            // first.
            var mapBuilder = new MapBuilder(GetMapBuilderTiles());
            var mapBuilderObject = mapBuilder.Build(map.Wall, map.Terrain, map.Path);
            mapSize = mapBuilder.MapSize;

            //Terrain Mesh
            terrainMesh.GetComponent<MeshFilter>().mesh = mapBuilderObject.Terrain;
            meshCollider.sharedMesh = terrainMesh.GetComponent<MeshFilter>().mesh;

            //path
            path = new List<Vector3>(mapBuilderObject.Paths);

            //Grid Mesh
            gridMesh.GetComponent<MeshFilter>().mesh = mapBuilderObject.Grid;

            //Grid Mesh On path
            originalGridColor = gridMesh.material.GetColor("_TintColor");;
            // Same RGB with alpha 0, so every grid starts invisible; ShowGrid tweens between this
            // colour and the original one.
            gridDisableColor = new Color(originalGridColor.r, originalGridColor.g, originalGridColor.b, 0);
            gridMesh.material.SetColor("_TintColor", gridDisableColor);
            onPathGridMesh.GetComponent<MeshFilter>().mesh = mapBuilderObject.OnPathConstructibleGridMesh;
            onPathGridMesh.material.SetColor("_TintColor", gridDisableColor);
            offPathGridMesh.GetComponent<MeshFilter>().mesh = mapBuilderObject.OffPathConstructibleGridMesh;
            offPathGridMesh.material.SetColor("_TintColor", gridDisableColor);

            pathfinding.GetComponent<MeshCollider>().sharedMesh = mapBuilderObject.NavMesh;
            flyingPathfinding.GetComponent<MeshCollider>().sharedMesh = mapBuilderObject.FlyingNavMesh;
            meshColliderPanning.sharedMesh = mapBuilderObject.Plane;

            // Each ramp entry pairs a position with a Y rotation in degrees; the prefab is placed
            // half a unit below that position.
            var rampOffset = new Vector3(0, 0.5f, 0);
            foreach (var ramp in mapBuilderObject.Ramps)
            {
                GameObject instance = container.InstantiatePrefab(globalResourcesManager.GetResourceById<GameObject>(environmentVO.RampResourceId), terrainMesh.transform);
                instance.transform.position = ramp.Key - rampOffset;
                instance.transform.Rotate(new Vector3(0, ramp.Value, 0));
            }

            //Environment
            terrainMesh.material = resourcesManager.GetResourceById<Material>(environmentVO.MaterialResourceId);
            // Seed is the wall count plus the path count, e.g. 40 walls and 25 path points give
            // 65.
            CreateProps(mapBuilderObject.PropsSlots, new RNGManager(map.Wall.Count + map.Path.Count));
            var frameId = environmentVO.FrameResourceId;
            // A FrameResourceId of -1 means no frame scene is loaded.
            if (frameId != -1)
                globalResourcesManager.LoadSceneFromBundleAdditive(frameId);

            //Buildings
            CreateBuildings(map.Slots);

            tombstones = map.Tombstones;
            // Throws if the map has a null tombstone list; the update signal fires only when at
            // least one tombstone exists.
            if (tombstones.Count > 0)
            {
                TombestoneUpdateTrigger.Fire();
            }

            // Both handlers index into Slots, which CreateBuildings has just filled.
            mapModelSlotChangedSignal += MapModelSlotChangedSignal_Event;
            mapModelSlotDeletedSignal += MapModelSlotDeletedSignal_Event;

            //Tell to listeners the map is ready
            if (OnMapCreated != null)
                OnMapCreated();
        }

        /// <summary>
        /// Looks up the environment's tile asset record and loads its prefab by path and bundle
        /// name.
        /// </summary>
        MapBuilder.MapBuilderTiles GetMapBuilderTiles()
        {
            var assetResourceVO = gameDataModel.AssetResourceModel.Get(environmentVO.TilesResourceId);
            return new MapBuilder.MapBuilderTiles(globalResourcesManager.GetResourceByName<GameObject>(assetResourceVO.Path, assetResourceVO.BundleName));
        }

        void OnDestroy()
        {
            mapModelSlotChangedSignal -= MapModelSlotChangedSignal_Event;
            mapModelSlotDeletedSignal -= MapModelSlotDeletedSignal_Event;
        }

        /// <summary>
        /// Walks Slots from the end and stops at the first slot whose Id is -1, or at the matching
        /// slot when the incoming slot has no building (BuildingId -1). exists therefore only
        /// reflects slots scanned before that stop. If no match was seen, a found placeholder
        /// adopts the incoming id; otherwise a new slot is built and announced. Example: ids [3,
        /// -1] with incoming id 7 stop at index 1, and that placeholder becomes 7. When a match was
        /// seen, nothing happens here.
        /// </summary>
        void MapModelSlotChangedSignal_Event(SlotVO slot)
        {
            int maxSlots = Slots.Count;
            bool exists = false;
            BuildingSlot findable = null;
            for (int i = maxSlots - 1; i >= 0; i--)
            {
                if (slot.Id == Slots[i].SlotVO.Id)
                {
                    exists = true;
                }

                if (Slots[i].SlotVO.Id == -1 || (exists && slot.BuildingId == -1))
                {
                    findable = Slots[i];
                    break;
                }
            }

            if (!exists)
            {
                if (findable != null)
                {
                    findable.SlotVO.Id = slot.Id;
                }
                else
                {
                    this.CreateSlot(slot);
                    mapModelSlotCreateSlotSignal.Fire(slot);
                }
            }
        }

        /// <summary>
        /// Removes matching slots only when the incoming slot has no building; iterating backwards
        /// keeps indices valid while RemoveSlot shrinks the list.
        /// </summary>
        void MapModelSlotDeletedSignal_Event(SlotVO slot)
        {
            int maxSlots = Slots.Count;
            for (int i = maxSlots - 1; i >= 0; i--)
            {
                if (slot.Id == Slots[i].SlotVO.Id && slot.BuildingId == -1)
                {
                    this.RemoveSlot(Slots[i]);
                }
            }
        }

        void CreateProps(IList<Vector3> propsSlots, RNGManager random)
        {
            IList<int> propsResourceId = environmentVO.PropsResourceId;
            IList<PropsGenerator.Prop> props = new List<PropsGenerator.Prop>();

            float totalWeight = 0;
            // Iterates over a copy because bad ids are removed from environmentVO.PropsResourceId
            // itself during the loop, which also drops them for any later use of that environment.
            foreach (var p in new List<int>(propsResourceId))
            {
                GameObject go = globalResourcesManager.GetResourceById<GameObject>(p);
                EnvironmentProp component = go.GetComponent<EnvironmentProp>();
                if (component != null)
                {
                    props.Add(new PropsGenerator.Prop(go, component));
                    // The weights of the valid props are summed for the generator, e.g. weights 2
                    // and 3 give 5.
                    totalWeight += component.Weight;
                }
                else
                {
                    Debug.LogWarning("EnvironmentProp component not found on prop (id " + p + ")");
                    propsResourceId.Remove(p);
                }
            }

            PropsGenerator propsGenerator = new PropsGenerator();
            propsGenerator.GenerateProps(random, environmentVO, props, propsSlots, totalWeight, propsContainer);
        }

        public void CreateBuildings(IList<SlotVO> slots)
        {
            // Both lists are replaced, and one slot object is created per SlotVO, in input order.
            Buildings = new List<BuildingAI>();
            Slots = new List<BuildingSlot>();

            int maxSlots = slots.Count;

            for (int i = 0; i < maxSlots; i++)
            {
                var slot = slots[i];

                //Create Slots
                var slotInstance = buildingSlotFactory.Create();
                slotInstance.transform.parent = TowersRoot;
                slotInstance.transform.localPosition = new Vector3(slot.GetX, slot.GetY, slot.GetZ);
                slotInstance.SlotVO = slot;

                // SlotVO is set before Refresh, and Building is read only after it.
                slotInstance.Refresh();

                if (slotInstance.Building != null)
                {
                    Buildings.Add(slotInstance.Building);

                    //Centering the building so the selection area is centered too
                    float pos = (float)(slotInstance.Building.BuildingVO.BuildingTemplate.Size - 1) / 2;
                    slotInstance.transform.localPosition += new Vector3(pos, 0f, pos);

                    var component = slotInstance.Building.GetComponent<IDefensiveComponent>();
                    // A building without an IDefensiveComponent would throw here.
                    component.OnDestroyed += OnBuildingDestroyed;

                    RagnaDefensiveComponent ragnaDefensiveComponent = component as RagnaDefensiveComponent;
                    if (ragnaDefensiveComponent != null)
                    {
                        ragnaDefensiveComponent.RefreshWalkPoints(this.path);
                    }

                    TutorialBuilding tutorialBuilding = slotInstance.Building.GetComponent<TutorialBuilding>();
                    if (tutorialBuilding != null)
                    {
                        tutorialBuilding.SlotId = slot.Id;
                    }
                }

                Slots.Add(slotInstance);
            }
        }

        /// <summary>
        /// Unsubscribes, drops the building from Buildings and deactivates the first slot holding
        /// it, leaving that slot in Slots. The inactive slot is what makes FindNeareastBuilding
        /// skip it. The building is then hidden, and its destroy animation plays if it has one.
        /// </summary>
        void OnBuildingDestroyed(object source, EventArgs e)
        {
            var defensiveComponent = source as IDefensiveComponent;
            var building = defensiveComponent.gameObject.GetComponent<BuildingAI>();

            defensiveComponent.OnDestroyed -= OnBuildingDestroyed;

            Buildings.Remove(building);

            int maxSlots = Slots.Count;
            for (int i = 0; i < maxSlots; i++)
            {
                if (Slots[i].Building == building)
                {
                    Slots[i].gameObject.SetActive(false);
                    break;
                }
            }

            building.gameObject.SetActive(false);

            if (building.OnDestroyAnimation != null)
            {
                StartCoroutine(DoOnBuildingDestroyed(building));
            }
        }

        /// <summary>
        /// The animation root is detached first because it would otherwise stay inactive under the
        /// hidden building. The coroutine then waits one frame at a time until playback ends and
        /// hides the root.
        /// </summary>
        IEnumerator DoOnBuildingDestroyed(BuildingAI building)
        {
            var animationRoot = building.OnDestroyAnimation.transform;

            animationRoot.SetParent(null);
            building.OnDestroyAnimation.Play();

            while (building.OnDestroyAnimation.isPlaying)
            {
                yield return null;
            }

            animationRoot.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns null before any buildings exist and a possibly empty list afterwards; a building
        /// matches when its type shares any flag with the requested mask.
        /// </summary>
        public List<BuildingAI> GetBuildingsByType(AttackTargetType type)
        {
            if (Buildings == null) return null;

            var targetBuildings = new List<BuildingAI>();
            foreach (var b in Buildings)
            {
                if ((b.buildingType & type) == 0) continue;

                targetBuildings.Add(b);
            }
            return targetBuildings;
        }

        /// <summary>
        /// Counts buildings sharing any flag with type, so Turret|Trap counts both turrets and
        /// traps.
        /// </summary>
        public int GetBuildingTypeCount(BuildingType type)
        {
            if (Buildings == null) return 0;

            int nBuildings = 0;
            int length = Buildings.Count;
            for (int i = 0; i < length; i++)
            {
                var building = Buildings[i];
                if ((building.BuildingVO.Type & type) == 0) continue;

                nBuildings++;
            }
            return nBuildings;
        }

        /// <summary>
        /// Buildings is rebuilt from the buildings of the remaining slots rather than edited; the
        /// slot object itself is destroyed by Unity at the end of the frame.
        /// </summary>
        public void RemoveSlot(BuildingSlot slot)
        {
            Slots.Remove(slot);

            Buildings = new List<BuildingAI>();
            foreach (var t in Slots)
            {
                if (t.Building != null)
                    Buildings.Add(t.Building);
            }

            Destroy(slot.gameObject);
        }

        /// <summary>
        /// Same setup as one iteration of CreateBuildings, without the Ragna and tutorial steps; it
        /// needs Slots and Buildings to exist already.
        /// </summary>
        public BuildingSlot CreateSlot(SlotVO slot)
        {
            var slotInstance = buildingSlotFactory.Create();
            slotInstance.transform.parent = TowersRoot;
            slotInstance.transform.localPosition = new Vector3(slot.GetX, slot.GetY, slot.GetZ);
            slotInstance.SlotVO = slot;

            slotInstance.Refresh();

            if (slotInstance.Building != null)
            {
                Buildings.Add(slotInstance.Building);

                //Centering the building so the selection area is centered too
                float pos = (float)(slotInstance.Building.BuildingVO.BuildingTemplate.Size - 1) / 2;
                slotInstance.transform.localPosition += new Vector3(pos, 0f, pos);

                slotInstance.Building.GetComponent<IDefensiveComponent>().OnDestroyed += OnBuildingDestroyed;
            }

            Slots.Add(slotInstance);
            return slotInstance;
        }

        public void ShowGrid(bool value, BuildingType buildingType)
        {
            // All three grids start fading to transparent over one second; when value is true, one
            // grid is then faded back in.
            onPathGridMesh.material.DOColor(gridDisableColor, "_TintColor", 1f);
            offPathGridMesh.material.DOColor(gridDisableColor, "_TintColor", 1f);
            gridMesh.material.DOColor(gridDisableColor, "_TintColor", 1f);
            if (value)
            {
                // Turrets, generators, walls and the main building show the off-path grid, and
                // traps show the on-path grid. A type matching neither leaves all grids hidden.
                if ((buildingType & (BuildingType.Turret | BuildingType.Generator)) != 0 || buildingType == BuildingType.Wall || buildingType == BuildingType.MainBuilding)
                {
                    offPathGridMesh.material.DOColor(originalGridColor, "_TintColor", 1f);
                }
                else if ((buildingType & BuildingType.Trap) == BuildingType.Trap)
                {
                    onPathGridMesh.material.DOColor(originalGridColor, "_TintColor", 1f);
                }
            }
        }

        /// <summary>
        /// Skips inactive slots, and in battle skips buildings not selectable in battle. If the
        /// point lies inside a building's "Clickable" BoxCollider on the wanted layer (or any layer
        /// when -1), that slot is returned at once. Otherwise the closest slot within its radius
        /// wins; the radius is half the building size, or spawnArea for an empty slot. Returns null
        /// when nothing qualifies.
        /// </summary>
        public BuildingSlot FindNeareastBuilding(Vector3 position, float spawnArea, bool battle, int layer = -1)
        {
            float distance = System.Single.MaxValue;
            BuildingSlot ret = null;

            var count = Slots.Count;
            for (int i = 0; i < count; i++)
            {
                var slot = Slots[i];

                if (!slot.gameObject.activeSelf) continue;


                if (battle && slot.BuildingVO != null && !slot.BuildingVO.BuildingTemplate.IsSelectableInBattle) continue;

                var trans = slot.Building != null ? slot.Building.transform.Find("Clickable") : null;
                Collider boxCollider = null;
                if (trans != null)
                {
                    boxCollider = trans.GetComponent<BoxCollider>();
                }
                //Special case, different type of building can collide
                if (boxCollider != null)
                {
                    if (boxCollider.bounds.Contains(position))
                    {
                        if (layer == -1 || slot.Building.gameObject.layer == layer)
                        {
                            return slot;
                        }
                    }
                }

                var currentDistance = Vector3.Distance(position, slot.transform.position);
                var spaceArea = spawnArea;
                if (Slots[i].BuildingVO != null)
                {
                    // Example: a size-2 building gets radius 1, so a point 0.8 away qualifies.
                    spaceArea = slot.BuildingVO.BuildingTemplate.Size / 2f;
                }

                if (currentDistance <= spaceArea && currentDistance < distance)
                {
                    distance = currentDistance;
                    ret = slot;
                }
            }

            return ret;
        }
    }
}
