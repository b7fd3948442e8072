using UnityEngine;

namespace BriroTia
{
    public class AxeRotator : MonoBehaviour
    {
        [SerializeField]
        private Vector3 axis = Vector3.forward;
        [SerializeField]
        private float degreesPerSecond = 180f;

        private void Update()
        {
            transform.Rotate(axis * (degreesPerSecond * Time.deltaTime));
        }
    }
}
