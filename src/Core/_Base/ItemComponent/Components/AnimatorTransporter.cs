/*
 * Plays a landing sequence. Awake clears and stops every smoke system and sets the start bool off.
 * StartAnimation sets the bool on, plays all smoke systems, and plays the landing sound through
 * the injected AudioManager.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class AnimatorTransporter : MonoBehaviour
    {
        [Inject] private AudioManager audioManager;

        [SerializeField] private string startAnimationParameter;
        /// <summary>
        /// Returned as is by GetLandingAnimationTimeLengh. It is not read from the Animator, so it
        /// must be kept equal to the clip length by hand.
        /// </summary>
        [SerializeField] private float animationLandingTime;
        [SerializeField] private Transform animatedTransform;
        [SerializeField] private ParticleSystem[] smokeParticlesSystem;

        private Animator animator;

        private void Awake()
        {
            // Expects an Animator on the same GameObject.
            animator = GetComponent<Animator>();

            foreach (var smoke in smokeParticlesSystem)
            {
                smoke.Clear();
                smoke.Stop();
            }

            animator.SetBool(startAnimationParameter, false);
        }

        public void StartAnimation()
        {
            animator.SetBool(startAnimationParameter, true);

            foreach(var smoke in smokeParticlesSystem)
            {
                smoke.Play();
            }

            audioManager.PlaySound(AudioList.SpaceshipLanding);
        }

        public float GetLandingAnimationTimeLengh()
        {
            return animationLandingTime;
        }

        public Transform GetAnimatedTransform()
        {
            return animatedTransform;
        }
    }
}
