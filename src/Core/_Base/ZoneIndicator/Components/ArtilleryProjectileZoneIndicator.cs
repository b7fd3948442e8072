/*
 * Projector range indicator handed out by a Zenject memory pool. SetRange sizes it, and Reset
 * parks it at 999999 on every axis to keep it out of view.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class ArtilleryProjectileZoneIndicator : MonoBehaviour
    {
        public Projector projector;

        [Inject]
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

        public class Pool : MonoMemoryPool<ArtilleryProjectileZoneIndicator>
        {
            /// <summary>
            /// Runs each time the pool hands the object out again, parking it until it is
            /// positioned.
            /// </summary>
            protected override void Reinitialize(ArtilleryProjectileZoneIndicator obj)
            {
                obj.Reset();
            }
        }
    }
}
