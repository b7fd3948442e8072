/*
 * Carries the layout of a user's map: slots, terrain, wall, path, tombstones and spawn points,
 * each as a list. Slots and Terrain can be replaced through setters, while the other four lists
 * are fixed at construction. All six getters return the stored list itself, so callers can still
 * add or remove elements.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BriroTia
{
	public class UserMapVO
	{
		private List<SlotVO> slots;
		private List<Vector3> terrain;
		private readonly List<Vector3> wall;
		private readonly List<Vector3> path;
		private readonly List<TombstoneVO> tombstones;
		private readonly List<Vector3> spawnpoints;

		public UserMapVO(List<SlotVO> slots, List<Vector3> terrain, List<Vector3> wall, List<Vector3> path, List<TombstoneVO> tombstones, List<Vector3> spawnpoints)
		{
			this.slots = slots;
			this.terrain = terrain;
			this.wall = wall;
			this.path = path;
			this.tombstones = tombstones;
			this.spawnpoints = spawnpoints;
		}

		public List<SlotVO> Slots
		{
			get 
			{
				return slots;
			}
			set
			{
				slots = value;
			}
		}

		public List<Vector3> Terrain
		{
			get 
			{
				return terrain;
			}
			set
			{
				terrain = value;
			}
		}

		public List<Vector3> Wall
		{
			get{ return wall;}
		}

		public List<Vector3> Path
		{
			get{ return path;}
		}

		public List<TombstoneVO> Tombstones 
		{ 
			get { return tombstones; } 
		}

		public List<Vector3> SpawnPoints 
		{ 
			get { return spawnpoints; } 
		}
	}
}
