/*
 * Only one of the two indicators is visible at a time, because each setter hides the other before
 * showing its own.
 */
using UnityEngine;

namespace BriroTia
{
    /** Marks the selected hero's current target: on the ground under a building (larger for the command center), or following a minion. **/
    public class TargetIndicator : MonoBehaviour
    {
        [SerializeField] private Transform buildingIndicator;
        [SerializeField] private Transform minionIndicator;
        [SerializeField] private float mainBuildingScale = 2f;

        public void SetTargetOnBuilding(Vector3 position, BuildingType buildingType)
        {
            minionIndicator.gameObject.SetActive(false);
            // The building indicator is parented back under this object, since it may have been
            // moved elsewhere, and is then placed in world space.
            buildingIndicator.SetParent(transform, false);
            buildingIndicator.position = position;
            // BuildingType is tested as a flag. A main building gets mainBuildingScale, 2 by
            // default, and every other building gets 1.
            buildingIndicator.localScale = Vector3.one * ((buildingType & BuildingType.MainBuilding) != 0 ? mainBuildingScale : 1f);
            buildingIndicator.gameObject.SetActive(true);
        }

        public void SetTargetOnMinion(Transform minion)
        {
            buildingIndicator.gameObject.SetActive(false);
            // Parenting the indicator to the minion with a zero local position makes it follow the
            // minion. When the target switches to a building, it is only hidden and stays under
            // the minion.
            minionIndicator.SetParent(minion, false);
            minionIndicator.localPosition = Vector3.zero;
            minionIndicator.gameObject.SetActive(true);
        }
    }
}
