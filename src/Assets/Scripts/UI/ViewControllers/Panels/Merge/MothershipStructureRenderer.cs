/*
 * Exposes a structure's click area as the world-space bounds of its collider, and shows or hides
 * its selection highlight.
 */
using UnityEngine;

namespace BriroTia
{
    public class MothershipStructureRenderer : MonoBehaviour
    {
        [SerializeField] private Collider clickCollider;
        [SerializeField] private GameObject selectionHighlight;

        public Bounds Bounds
        {
            // Collider.bounds is read fresh on each call, so it follows the object's current
            // transform.
            get { return clickCollider.bounds; }
        }

        public void Select(bool selected)
        {
            selectionHighlight.SetActive(selected);
        }
    }
}
