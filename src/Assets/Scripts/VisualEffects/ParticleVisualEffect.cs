using System;
using UnityEngine;

namespace BriroTia
{
    public class ParticleVisualEffect : MonoBehaviour, IVisualEffect
    {
		public int Id { get; set; }
		public GameObject Go { get; set; }

		[SerializeField]
		private float OnStopEventDelay = 0.1f;

		private ParticleSystem localParticleSystem;

		//Events
		public event EventHandler OnStop;

		private void Awake() {
			localParticleSystem = GetComponent<ParticleSystem>();
            
			// Effects stay hidden until one of the Play overloads activates them.
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Plays the visual effect.
		/// </summary>
		public IVisualEffect Play() {

			gameObject.transform.SetParent(null, false);

			gameObject.SetActive(true);

			localParticleSystem.Play();

            // Listeners get OnStop shortly after play, whether or not the particles are still
            // running, and again when Stop is called.
            Invoke("RaiseOnStopEvent", OnStopEventDelay);

            return this;
		}

		/// <summary>
		/// Play a visual effect at a position and with a scale.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="scale">Scale.</param>
		public IVisualEffect Play(Vector3 position, float scale) {
			gameObject.transform.SetParent(null, false);

			transform.position = position;

			// A scale of zero keeps the current size.
			if (scale != 0)
			{
				var particleScaler = gameObject.GetComponent<ParticleScaler>();
				if (particleScaler != null)
				{
					particleScaler.Scale(scale);
				}
			}

			gameObject.SetActive(true);

			localParticleSystem.Play();

			Invoke("RaiseOnStopEvent", OnStopEventDelay);

            return this;
		}

        /// <summary>
        /// Play the specified visual effect with with a desired scale as the child of the owner.
        /// </summary>
        /// <param name="owner">Owner.</param>
        /// <param name="doKeepParent">If set to <c>true</c> do keep particle system rotation once set as child of the owner.</param>
        /// <param name="scale">Scale.</param>
        public IVisualEffect Play(Transform owner, bool doKeepParent, float scale) {
			// Resetting before parenting makes the effect take the owner's rotation.
			if (!doKeepParent) {
				gameObject.transform.localRotation = Quaternion.identity;
			}
			gameObject.transform.SetParent(owner, false);
			gameObject.transform.localPosition = Vector3.zero;

			if (scale != 0)
			{
				var particleScaler = gameObject.GetComponent<ParticleScaler>();
				if (particleScaler != null)
				{
					particleScaler.Scale(scale);
				}
			}

			gameObject.SetActive(true);

			localParticleSystem.Play();

            Invoke("RaiseOnStopEvent", OnStopEventDelay);

			// Detaching while keeping the world pose leaves the effect where it started instead of
			// following the owner.
			if (!doKeepParent) {
				gameObject.transform.SetParent(null, true);
			}

            return this;
		}

		private void StopAfterDelay(float delay) {
			Invoke("Stop", delay);
		}

		/// <summary>
		/// Stops the visual effect.
		/// </summary>
		public void Stop () {
			// A direct stop cancels any delayed stop so it does not run later.
			CancelInvoke("Stop");
			RaiseOnStopEvent();

			if(localParticleSystem != null)
			{
				localParticleSystem.Stop();
			}

			gameObject.SetActive(false);
		}

		/// <summary>
		/// Handles internal stop event.
		/// </summary>
		protected void RaiseOnStopEvent() {

			if(OnStop != null)
			{
				OnStop(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Stop a visual effect after a delay.
		/// </summary>
		/// <param name="timer">Timer(in second).</param>
		public void Stop (float timer) {

			// Detaching keeps the pending stop from being cut short if the former parent is
			// disabled or destroyed.
			gameObject.transform.SetParent(null, true);

			StopAfterDelay(timer);
		}

		/// <summary>
		/// Called when the hierarchy is deactivated.
		/// </summary>
		public void OnDisable() {
			// When Stop itself deactivates the object, activeSelf is already false, so this only
			// runs when a parent is deactivated.
			if(gameObject.activeSelf)
			{
				Stop();
			}
		}
    }
}
