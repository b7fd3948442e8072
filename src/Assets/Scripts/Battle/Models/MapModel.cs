/*
 * Holds the battle map from a UserMapVO and answers placement questions about it. Init stores the
 * map, sets slot levels from the mothership's UnlockBuilding structures, derives Bounds from the
 * terrain and wall tiles, then fires the changed signal. The list properties and every query read
 * through UserMap, so Init must run first. Slot edits go through CreateOrUpdateSlot, which fires a
 * changed or deleted signal per slot. Placement checks combine the tile lists with the footprints
 * of existing buildings, whose sizes come from GameDataModel's building templates.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia {
    public class MapModel {
        [Inject] private ModelSignal.MapModelChangedSignal mapModelChanged;
        [Inject] private ModelSignal.MapModelSlotChangedSignal mapModelSlotChangedSignal;
        [Inject] private ModelSignal.MapModelSlotDeletedSignal mapModelSlotDeletedSignal;
        [Inject] private GameDataModel gameDataModel;
        [Inject] private MothershipModel mothershipModel;

        public bool EndCycle { get; set; }

        /// <summary>
        /// Sets/Gets the UserMap data
        /// </summary>
        public UserMapVO UserMap { get; private set; }

        /// <summary>
        /// List of the terrain
        /// </summary>
        public List<Vector3> Terrain {
            get {
                // Reads through UserMap, so this and the other list properties throw a
                // NullReferenceException until Init has set UserMap.
                return UserMap.Terrain;
            }
        }

        /// <summary>
        /// List of the Wall
        /// </summary>
        public List<Vector3> Wall {
            get {
                return UserMap.Wall;
            }
        }

        /// <summary>
        /// List of the Path
        /// </summary>
        public List<Vector3> Path {
            get {
                return UserMap.Path;
            }
        }

        /// <summary>
        /// List of the Slots
        /// </summary>
        public List<SlotVO> Slots {
            get {
                return UserMap.Slots;
            }
        }

        /// <summary>
        /// Gets the map bounds rect.
        /// </summary>
        public Rect Bounds { get; private set; }

        /// <summary>
        /// Initialize the vo
        /// </summary>
        public void Init(UserMapVO userMap) {
            // UserMap must be set before UpdateSlotLevels, which does nothing while it is null,
            // and before GetMetrics, which reads Terrain and Wall.
            UserMap = userMap;

            UpdateSlotLevels();

            foreach (SlotVO slot in userMap.Slots) {
                if(slot.BuildingId > -1) {
                    BuildingVO buildingVO = gameDataModel.BuildingModel.Get(slot.BuildingId).Levels[slot.Level];
                }
            }

            Bounds = GetMetrics();

            // Fired last so listeners already see the new slot levels and Bounds.
            mapModelChanged.Fire();
        }

       

        /// <summary>
        /// For each slot, looks up its building template and finds the first UnlockBuilding
        /// structure whose PerkValue equals that template's Id. The slot level becomes the first
        /// perk value of that structure's current level, and the slot-changed signal fires. Slots
        /// with no match keep their level.
        /// </summary>
        public void UpdateSlotLevels() {
            if (UserMap != null) {
                foreach (SlotVO slot in UserMap.Slots) {
                    BuildingTemplateVO buildingTemplate = gameDataModel.BuildingModel.Get(slot.BuildingId);

                    List<MothershipStructureLevelVO> ms = mothershipModel.Get(PerkType.UnlockBuilding);
                    foreach (MothershipStructureLevelVO mslvl in ms) {
                        if (mslvl.StructureTemplate.PerkValue == buildingTemplate.Id) {
                            slot.Level = mslvl.CurrentLevel.PerkValues[0];
                            mapModelSlotChangedSignal.Fire(slot);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One entry per UnlockBuilding structure, in the order mothershipModel returns them, each
        /// the first perk value of the structure's current level.
        /// </summary>
        public List<int> GetSlotLevels() {
            List<int> levels = new List<int>();

            List<MothershipStructureLevelVO> ms = mothershipModel.Get(PerkType.UnlockBuilding);
            foreach (MothershipStructureLevelVO mslvl in ms) {
                levels.Add(mslvl.CurrentLevel.PerkValues[0]);
            }

            return levels;
        }

        /// <summary>
        /// Check if position is in bounds
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool IsInBounds(Vector3 position) {
            // Tests the position's x and y against Bounds, whose rect was built from the tiles' x
            // and z.
            return (Bounds.Contains(new Vector2(position.x, position.y)));
        }

        /// <summary>
        /// Every cell of the size-by-size footprint from (slotX, slotZ) must be a terrain tile at
        /// height slotY, and slotY must not be 0. Traps need every cell on the path; other
        /// buildings need none on it. Then no building outside the whitelist may overlap. For size
        /// 2 at (3, 1, 5), cells (3,1,5), (3,1,6), (4,1,5) and (4,1,6) are checked.
        /// </summary>
        public bool IsBuildable(float slotX, float slotY, float slotZ, int size, List<int> slotsWhiteList, BuildingType buildingType) {
            // terrain & path
            for (int x = 0; x < size; x++) {
                for (int z = 0; z < size; z++) {
                    if (slotY == 0 || !Terrain.Contains(new Vector3(slotX + x, slotY, slotZ + z))) {
                        return false;
                    }

                    if ((buildingType & BuildingType.Trap) == BuildingType.Trap) {
                        if (!Path.Contains(new Vector3(slotX + x, slotY, slotZ + z))) {
                            return false;
                        }
                    }
                    // si c'est pas un piège et qu'on est bien sur le chemin, on rejette la construction
                    else if (Path.Contains(new Vector3(slotX + x, slotY, slotZ + z))) {
                        return false;
                    }
                }
            }

            // building
            if (IsBuildingAtThisCoords(slotX, slotZ, size, slotsWhiteList)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets metrics from terrain
        /// </summary>
        /// <returns>The metrics.</returns>
        private Rect GetMetrics() {
            // Starts at opposite infinities so the first tile sets all four edges; only x and z
            // are compared.
            float l = float.PositiveInfinity;
            float b = float.PositiveInfinity;
            float r = float.NegativeInfinity;
            float t = float.NegativeInfinity;

            foreach (Vector3 v in Terrain) {
                if (v.x < l) l = v.x;
                if (v.z < b) b = v.z;
                if (v.x > r) r = v.x;
                if (v.z > t) t = v.z;
            }
            foreach (Vector3 v in Wall) {
                if (v.x < l) l = v.x;
                if (v.z < b) b = v.z;
                if (v.x > r) r = v.x;
                if (v.z > t) t = v.z;
            }
            // The top edge is pulled in by 4, and 1 is added to width and height so the edge tiles
            // count. With x from 0 to 9 and z from 0 to 14, the result is Rect(0, 0, 10, 11).
            t=t-4;
            return new Rect(l, b, r - l+1f, t - b+1f);
        }

        public SlotVO GetSlot(int id) {
            foreach (SlotVO item in UserMap.Slots) {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        public SlotVO GetSlot(Vector3 position) {
            foreach (SlotVO item in UserMap.Slots) {
                // Exact float equality on all three coordinates; returns the first match or null.
                if (item.GetX == position.x && item.GetY == position.y && item.GetZ == position.z) {
                    return item;
                }
            }
            return null;
        }

        private bool SlotExists(int slotId) {
            foreach (SlotVO item in UserMap.Slots) {
                if (item.Id == slotId) {
                    return true;
                }
            }
            return false;
        }

        private void RemoveSlot(int slotId) {
            SlotVO slot = null;
            // Keeps the last slot with this Id; nothing is removed if none matched.
            foreach (SlotVO item in UserMap.Slots) {
                if (item.Id == slotId) {
                    slot = item;
                }
            }

            UserMap.Slots.Remove(slot);
        }

        /// <summary>
        /// Update SlotVO
        /// If the slot does not exist, create it
        /// If the slot exists, update it
        /// </summary>
        /// <param name="vo">VO.</param>
        public void CreateOrUpdateSlot(SlotVO vo) {
            // An existing slot whose incoming BuildingId is -1 is removed, and the deleted signal
            // gets the incoming vo. One with a different building is replaced at the same index.
            // One with the same building is left alone and fires nothing.
            if (SlotExists(vo.Id)) {
                SlotVO slotExisting = GetSlot(vo.Id);
                if (vo.BuildingId == -1) {
                    RemoveSlot(vo.Id);
                    mapModelSlotDeletedSignal.Fire(vo);
                }
                else if (slotExisting.BuildingId != vo.BuildingId) {
                    UserMap.Slots[UserMap.Slots.IndexOf(slotExisting)] = vo;
                    mapModelSlotChangedSignal.Fire(vo);
                }
            }
            else {
                // A new slot is appended, then every slot is relevelled, which fires the changed
                // signal for each slot UpdateSlotLevels matches.
                UserMap.Slots.Add(vo);
                UpdateSlotLevels();
            }
        }

        public bool IsBuildingLimitReached(BuildingVO vo) {
            int count = 0;
            foreach (SlotVO slot in Slots) {
                if (slot.BuildingId == vo.BuildingTemplateId) {
                    count++;
                }
            }

            // Counts slots holding this building template at any level; with a limit of 3 and
            // three such slots, the limit is reached.
            return count >= vo.BuildingLimit;
        }

        /// <summary>
        /// Footprints are squares from their slot corner, and they overlap when both x and z ranges
        /// intersect: a slot at x 4 of size 2 covers 4 to 5, a new x 5 of size 3 covers 5 to 7, so
        /// x intersects. Because &amp;&amp; binds tighter than ||, the wall clause stands alone and
        /// matches any footprint whose z range holds the wall's last z row, with no x or whitelist
        /// test.
        /// </summary>
        public bool IsBuildingAtThisCoords(float slotX, float slotZ, int size, List<int> slotsWhiteList) {
            foreach (SlotVO slot in Slots) {
                // Slots with Id -1 or no building are skipped; the size comes from the template
                // level matching the slot's Level.
                if (slot.Id != -1 && slot.BuildingId > -1) {
                    BuildingVO building = gameDataModel.BuildingModel.Get(slot.BuildingId).Levels[slot.Level];
                    int slotSize = building.BuildingTemplate.Size;
                    if ((slotsWhiteList == null || !slotsWhiteList.Contains(slot.Id)) &&
                        (slotX <= slot.GetX + slotSize - 1) && (slotX + size - 1 >= slot.GetX) && (slotZ + size - 1 >= slot.GetZ) && (slotZ <= slot.GetZ + slotSize - 1) ||
                        (building.Type == BuildingType.Wall && slotZ <= slot.GetZ + slotSize - 1 && slotZ + size - 1 >= slot.GetZ + slotSize - 1)) {

                        return true;
                    }
                }
            }
            return false;
        }

        // The buildable place for a new building that is nearest to the given position (the camera's), if any.
        public bool ComputeBuildablePosition(int size, Vector3 nearTo, BuildingType buildingType, out Vector3 position) {
            position = Vector3.zero;
            float best = float.PositiveInfinity;
            foreach (Vector3 tile in Terrain) {
                // Squared distance on the x-z plane. The distance test runs first, so farther
                // tiles skip the footprint checks, and ties keep the earlier tile.
                float distance = new Vector2(tile.x - nearTo.x, tile.z - nearTo.z).sqrMagnitude;
                if (distance < best && IsBuildable(tile.x, tile.y, tile.z, size, null, buildingType)) {
                    best = distance;
                    position = tile;
                }
            }
            // False, with position left at Vector3.zero, when no terrain tile is buildable.
            return best < float.PositiveInfinity;
        }

        public bool CollectTombstonesAvailable() {
            // False before Init, while UserMap is null.
            return UserMap != null && UserMap.Tombstones.Count > 0;
        }
    }
}
