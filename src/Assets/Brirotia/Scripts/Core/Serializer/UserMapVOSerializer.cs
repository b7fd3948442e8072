/*
 * Converts a user map between its value object and the generic IDataObject key-value form, in both
 * directions, under the keys Slots, Terrain, Wall, Path, Tombstones and SpawnPoints. Slot and
 * tombstone entries go one by one through SlotVOSerializer and TombstoneVOSerializer. The four
 * position lists go through ToVector3List and ToIDataObjectList from the base serializer. Reading
 * a null object gives null, but writing a null map gives an empty data object rather than null.
 */
namespace BriroTia
{
    using System.Collections.Generic;
    using UnityEngine;
    using Zendenor;

    public class UserMapVOSerializer : BaseDataSerializer<UserMapVO>
    {
        public UserMapVOSerializer()
        {
        }

        public override UserMapVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                List<SlotVO> slots;
                // A missing Slots list yields an empty slot list, never null, and a missing
                // Tombstones list is handled the same way below.
                List<IDataObject> slotsList = data.GetDataObjectList("Slots");
                if (slotsList != null)
                {
                    int slotsSize = slotsList.Count;
                    slots = new List<SlotVO>(slotsSize);

                    for (int index = 0; index < slotsSize; index++)
                    {
                        slots.Add(new SlotVOSerializer().FromIDataObject(slotsList[index]));
                    }
                }
                else
                {
                    slots = new List<SlotVO>();
                }

                // Unlike slots and tombstones, each position list is left null when its key is
                // absent, so data with no Wall key produces a map whose Wall is null.
                List<Vector3> terrain = (data.ContainsKey("Terrain")) ? this.ToVector3List(data.GetDataObjectList("Terrain")) : null;
                List<Vector3> wall = (data.ContainsKey("Wall")) ? this.ToVector3List(data.GetDataObjectList("Wall")) : null;
                List<Vector3> path = (data.ContainsKey("Path")) ? this.ToVector3List(data.GetDataObjectList("Path")) : null;

                List<TombstoneVO> tombstones;
                List<IDataObject> tombstonesList = data.GetDataObjectList("Tombstones");
                if (tombstonesList != null)
                {
                    int tombstonesSize = tombstonesList.Count;
                    tombstones = new List<TombstoneVO>(tombstonesSize);

                    for (int index = 0; index < tombstonesSize; index++)
                    {
                        tombstones.Add(new TombstoneVOSerializer().FromIDataObject(tombstonesList[index]));
                    }
                }
                else
                {
                    tombstones = new List<TombstoneVO>();
                }

                List<Vector3> spawnPoints = (data.ContainsKey("SpawnPoints")) ? this.ToVector3List(data.GetDataObjectList("SpawnPoints")) : null;

				return new UserMapVO(slots, terrain, wall, path, tombstones, spawnPoints);
            }

            return null;
        }

        /// <summary>
        /// Slots and Tombstones are read through Count, so both must be non-null on a non-null map;
        /// the position lists are passed straight to ToIDataObjectList.
        /// </summary>
        public override IDataObject ToIDataObject(UserMapVO data)
        {
            IDataObject dataObject = new DataObject();

            if (data != null)
            {
                // Each slot becomes one entry in order, so a map with two slots writes a
                // two-element Slots list that FromIDataObject reads back in the same order.
                List<IDataObject> slotsList = new List<IDataObject>();
                for (int index = 0, size = data.Slots.Count; index < size; index++)
                {
                    slotsList.Add(new SlotVOSerializer().ToIDataObject(data.Slots[index]));
                }
                dataObject.AddDataObjectList("Slots", slotsList);

                dataObject.AddDataObjectList("Terrain", this.ToIDataObjectList(data.Terrain));
                dataObject.AddDataObjectList("Wall", this.ToIDataObjectList(data.Wall));
                dataObject.AddDataObjectList("Path", this.ToIDataObjectList(data.Path));

                List<IDataObject> tombstonesList = new List<IDataObject>();
                for (int index = 0, size = data.Tombstones.Count; index < size; index++)
                {
                    tombstonesList.Add(new TombstoneVOSerializer().ToIDataObject(data.Tombstones[index]));
                }
                dataObject.AddDataObjectList("Tombstones", tombstonesList);

                dataObject.AddDataObjectList("SpawnPoints", this.ToIDataObjectList(data.SpawnPoints));
            }

            return dataObject;
        }
    }
}
