/*
 * Shows a smoothed frame time and frame rate in a UI text, and refreshes the label on the physics
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BriroTia {
	public class FPSCounter : MonoBehaviour {
		[SerializeField]
		Text fpsLabel;

		float deltaTime = 0;

		void Update() {
			// Moves the average 10% of the way toward each new frame time; for example, an average
			// of 0.02 and a frame of 0.03 give 0.021.
			this.deltaTime += (Time.deltaTime - this.deltaTime) * 0.1f;
		}

		void FixedUpdate() {
			float msec = this.deltaTime * 1000f;
			float fps = 1.0f / this.deltaTime;
			string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
			this.fpsLabel.text = text;
		}
	}
}
