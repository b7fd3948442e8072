/*
 * Draws a marker under a building slot, sized to the building's footprint and tinted by whether it
 * can be built. LateUpdate keeps the marker on the slot's position until Hide clears the target.
 */
using UnityEngine;

namespace BriroTia
{
    public class BuildingSelection : MonoBehaviour
    {
        [SerializeField] private Renderer selectionRenderer;
        [SerializeField] private Color buildableColor = Color.green;
        [SerializeField] private Color notBuildableColor = Color.red;

        private Transform target;

        public void SetTarget(BuildingSlot slot)
        {
            target = slot.transform;
            float size = slot.BuildingVO.BuildingTemplate.Size;
            // Size scales x and z only, so a size-2 building gets a 2 by 2 marker and its height
            // is unchanged.
            transform.localScale = new Vector3(size, 1f, size);
            transform.position = target.position;
            gameObject.SetActive(true);
        }

        public void SetColor(bool buildable)
        {
            selectionRenderer.material.color = buildable ? buildableColor : notBuildableColor;
        }

        public void Hide()
        {
            target = null;
            gameObject.SetActive(false);
        }

        private void LateUpdate()
        {
            if (target != null)
            {
                transform.position = target.position;
            }
        }
    }
}
