/*
 * Build treats the three cell lists as sets for lookups and fills a MapBuilderObject. MapSize
 * comes from the farthest cell. A ramp is a path cell that has a path neighbour one level up.
 * Props slots are floor cells that are neither path nor wall. The terrain mesh has one quad per
 * wall and floor cell, and the other meshes are returned named but empty. MapSize stays on the
 * builder and each Build overwrites it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BriroTia
{
    /** Builds a map from its tiles (walls, floors and paths on a grid of unit cells): the map's size, its path cells, the ramps where a path climbs one level, the free floor cells that take props, and the map's meshes. **/
    public class MapBuilder
    {
        /// <summary>
        /// The four horizontal directions in order +z, +x, -z, -x; index i becomes the angle i × 90
        /// stored in Ramps.
        /// </summary>
        private static readonly Vector3[] neighbours = { new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(0, 0, -1), new Vector3(-1, 0, 0) };

        private readonly MapBuilderTiles tiles;

        public float MapSize { get; private set; }

        public MapBuilder(MapBuilderTiles tiles)
        {
            this.tiles = tiles;
        }

        public MapBuilderObject Build(List<Vector3> walls, List<Vector3> floors, List<Vector3> paths)
        {
            MapBuilderObject map = new MapBuilderObject();
            HashSet<Vector3> pathCells = new HashSet<Vector3>(paths);
            HashSet<Vector3> wallCells = new HashSet<Vector3>(walls);

            MapSize = 0;
            foreach (List<Vector3> cells in new[] { walls, floors, paths })
            {
                foreach (Vector3 cell in cells)
                {
                    // MapSize is the largest |x| or |z| over all cells, plus 1: cells (3,0,-5) and
                    // (2,1,4) give max(5+1, 4+1) = 6.
                    MapSize = Mathf.Max(MapSize, Mathf.Max(Mathf.Abs(cell.x), Mathf.Abs(cell.z)) + 1);
                }
            }

            map.Paths = new List<Vector3>(paths);
            foreach (Vector3 cell in paths)
            {
                for (int i = 0; i < neighbours.Length; i++)
                {
                    // A path one unit higher on the +x side gives index 1, so an angle of 90. When
                    // several neighbours qualify, the direction that comes last in order wins
                    // because each match overwrites the entry.
                    if (pathCells.Contains(cell + neighbours[i] + Vector3.up))
                    {
                        map.Ramps[cell] = i * 90f;
                    }
                }
            }
            foreach (Vector3 cell in floors)
            {
                // Floors are walked as a list, so a floor cell listed twice becomes two props
                // slots.
                if (!pathCells.Contains(cell) && !wallCells.Contains(cell))
                {
                    map.PropsSlots.Add(cell);
                }
            }

            // the terrain: the top face of each wall and floor cell, on which the map's collider is hit
            List<Vector3> vertices = new List<Vector3>();
            List<int> triangles = new List<int>();
            foreach (List<Vector3> cells in new[] { walls, floors })
            {
                foreach (Vector3 cell in cells)
                {
                    // first is the index of this quad's first vertex, so its two triangles point
                    // at its own four corners.
                    int first = vertices.Count;
                    // The corners sit at the cell's height, ±0.5 around its centre, in the order
                    // (-,-), (-,+), (+,+), (+,-). Seen from above that runs clockwise, which makes
                    // the faces point up under Unity's clockwise front-face winding.
                    vertices.AddRange(new[] { cell + new Vector3(-0.5f, 0, -0.5f), cell + new Vector3(-0.5f, 0, 0.5f), cell + new Vector3(0.5f, 0, 0.5f), cell + new Vector3(0.5f, 0, -0.5f) });
                    triangles.AddRange(new[] { first, first + 1, first + 2, first, first + 2, first + 3 });
                }
            }

            // Without a tiles object the mesh names start with "Tiles".
            string tilesName = tiles.Tiles != null ? tiles.Tiles.name : "Tiles";
            map.Terrain = new Mesh { name = tilesName + " terrain", vertices = vertices.ToArray(), triangles = triangles.ToArray() };
            // These meshes get a name only and no geometry.
            map.Grid = new Mesh { name = tilesName + " grid" };
            map.OnPathConstructibleGridMesh = new Mesh { name = tilesName + " grid on path" };
            map.OffPathConstructibleGridMesh = new Mesh { name = tilesName + " grid off path" };
            map.NavMesh = new Mesh { name = tilesName + " navmesh" };
            map.FlyingNavMesh = new Mesh { name = tilesName + " flying navmesh" };
            map.Plane = new Mesh { name = tilesName + " plane" };
            return map;
        }

        public class MapBuilderTiles
        {
            public GameObject Tiles { get; private set; }

            public MapBuilderTiles(GameObject tiles)
            {
                Tiles = tiles;
            }
        }

        public class MapBuilderObject
        {
            public Mesh Terrain { get; set; }
            public Mesh Grid { get; set; }
            public Mesh OnPathConstructibleGridMesh { get; set; }
            public Mesh OffPathConstructibleGridMesh { get; set; }
            public Mesh NavMesh { get; set; }
            public Mesh FlyingNavMesh { get; set; }
            public Mesh Plane { get; set; }
            public IList<Vector3> Paths { get; set; }
            public IDictionary<Vector3, float> Ramps { get; } = new Dictionary<Vector3, float>();
            public IList<Vector3> PropsSlots { get; } = new List<Vector3>();
        }
    }
}
