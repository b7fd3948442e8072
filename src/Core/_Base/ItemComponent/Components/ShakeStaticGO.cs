/*
 * Shakes an object for a moment, jittering its local position around a resting point. StartShake
 * records the rest position only when no shake is running, so overlapping hits do not drift the
 * object; a new hit just restarts the timer. Update restores the rest position when the time runs
 * out, and StopShake restores it early. With no transform assigned, the component shakes its own
 * object.
 */
using UnityEngine;

namespace BriroTia
{
    /** Shakes a static object (a building) for a moment when it is hit, around its resting position **/
    public class ShakeStaticGO : MonoBehaviour
    {
        [SerializeField]
        private Transform shakenTransform;
        [SerializeField]
        private float duration = 0.2f;
        [SerializeField]
        private float amplitude = 0.05f;

        private Vector3 restPosition;
        private float remainingTime;

        public void StartShake()
        {
            if (remainingTime <= 0)
            {
                restPosition = Shaken.localPosition;
            }
            remainingTime = duration;
        }

        public void StopShake()
        {
            if (remainingTime > 0)
            {
                remainingTime = 0;
                Shaken.localPosition = restPosition;
            }
        }

        private Transform Shaken
        {
            get { return shakenTransform != null ? shakenTransform : transform; }
        }

        private void Update()
        {
            if (remainingTime > 0)
            {
                remainingTime -= Time.deltaTime;
                if (remainingTime > 0)
                {
                    // A new random offset is picked each frame, up to amplitude in any direction;
                    // with the default, that is within 0.05 units.
                    Shaken.localPosition = restPosition + Random.insideUnitSphere * amplitude;
                }
                else
                {
                    Shaken.localPosition = restPosition;
                }
            }
        }
    }
}
