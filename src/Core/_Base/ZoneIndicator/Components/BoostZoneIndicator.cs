/*
 * Range indicator whose projector size is set by SetRange. Construct and Reset park it at 999999
 * on every axis to keep it out of view.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class BoostZoneIndicator : MonoBehaviour
    {
        public Projector projector;

        public void Construct()
        {
            Reset();
        }

        public void SetRange(float range)
        {
            projector.orthographicSize = range;
        }

        private void Reset()
        {
            transform.position = Vector3.one * 999999f;
        }
    }
}
