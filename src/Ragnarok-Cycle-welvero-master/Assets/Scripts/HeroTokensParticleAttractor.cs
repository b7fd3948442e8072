/*
 * Starts the attractor's particle effect at fromParticlePosition, aimed at a UI target. The target
 * is the world offset between both points scaled by 1/scaleFactor into canvas units, e.g. an
 * offset of 200 at scale factor 2 becomes 100.
 */
using UnityEngine;

namespace BriroTia
{
    public class HeroTokensParticleAttractor : MonoBehaviour {
        [SerializeField] ParticleAttractor attractor;
        [SerializeField] RectTransform target;
        [SerializeField] Canvas canvas;
        [SerializeField] Transform fromParticlePosition;

        float timer;

        public void Trigger()
        {
            var position = fromParticlePosition.position;
            attractor.target = (target.transform.position - position) * (1 / canvas.scaleFactor);
            attractor.GetComponent<RectTransform>().position = position;
            attractor.Play(10);
        }
    }
}
