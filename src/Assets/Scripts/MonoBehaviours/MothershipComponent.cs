/*
 * A Unity component holding three scene transforms: a structures container, a camera anchors
 * container and a camera.
 */
using UnityEngine;

namespace BriroTia
{
    public class MothershipComponent : MonoBehaviour
    {
        public Transform StructuresContainer;
        public Transform CameraAnchorsContainer;
        public Transform Camera;
    }
}
