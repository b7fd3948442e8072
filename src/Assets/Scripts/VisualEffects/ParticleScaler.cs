using UnityEngine;

namespace BriroTia
{
    public class ParticleScaler : MonoBehaviour
    {
		[SerializeField]
		[Tooltip("Size or range for which the prefab has been designed.")]
		private float prefabSize;

		[SerializeField]
		private bool scaleRootGameObject;

		private ParticleSystem[] particleSystems;
		private float currentSize;

		/// <summary>
		/// Scale the gameObject and its particle system with a new size.
		/// </summary>
		/// <param name="newSize">New size.</param>
		public void Scale(float newSize)
		{
			// On the first call the children are assumed to be at their designed size, prefabSize,
			// which must be nonzero.
			if (particleSystems == null)
			{
				particleSystems = GetComponentsInChildren<ParticleSystem>();
				currentSize = prefabSize;
			}
			// Relative to the last applied size, so calls do not compound: with prefabSize 2,
			// Scale(4) doubles and a later Scale(1) quarters.
			float scaleFactor = newSize / currentSize;
			if (scaleRootGameObject)
			{
				//Scale the root gameObject
				Vector3 scale = transform.localScale;
				transform.localScale = new Vector3(scale.x * scaleFactor, scale.y * scaleFactor, scale.z * scaleFactor);
			}
			// Scale each inner particle system
			foreach (ParticleSystem particleSystem in particleSystems)
			{
				var main = particleSystem.main;
				main.startSizeMultiplier = main.startSizeMultiplier * scaleFactor;
				var shape = particleSystem.shape;
				shape.radius = shape.radius * scaleFactor;
			}

			// Save new scale
			currentSize = newSize;
		}
    }
}
