/*
 * Hands out the serialized spawn transforms round-robin and falls back to its own transform when
 * the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BriroTia
{
    /** The places around a building where its minions appear, handed out in turn **/
    public class SpawnPositionComponent : MonoBehaviour
    {
        [SerializeField] private List<Transform> spawnPositions;

        private int nextIndex;

        public Transform GetNextSpawnPosition()
        {
            if (spawnPositions.Count == 0)
            {
                return transform;
            }
            Transform position = spawnPositions[nextIndex];
            // The index wraps to 0 after the last entry; with 3 positions, successive calls return
            // 0, 1, 2, 0 and so on.
            nextIndex = (nextIndex + 1) % spawnPositions.Count;
            return position;
        }

        public IList<Transform> GetAllSpawnPosition()
        {
            // The serialized list itself is returned, not a copy, so edits by callers change later
            // results.
            return spawnPositions;
        }
    }
}
