/*
 * Holds the inspector-set placement settings for one prop, each exposed read-only: a scale range,
 * a footprint in tiles along x and z, rotation options, an offset and a selection weight.
 * EnvironmentGeneration sums Weight and hands this component to PropsGenerator.
 */
using UnityEngine;

namespace BriroTia {
	public class EnvironmentProp : MonoBehaviour {
		[Header("Dimensions")]
		[SerializeField]
		float minScale = 1;
		[SerializeField]
		float maxScale = 1;
		[SerializeField]
		int xLength = 1;
		[SerializeField]
		int zLength = 1;

		[Header("Rotation")]
		[SerializeField]
		[Tooltip("Only used if xLength != zLength")]
		bool rotation = true;
		[SerializeField]
		[Tooltip("Only used if xLength == zLength")]
		int minRotation = 0;
		[SerializeField]
		[Tooltip("Only used if xLength == zLength")]
		int maxRotation = 0;

		[Header("Miscellaneous")]
		[SerializeField]
		float offset;

		/// <summary>
		/// Each prop's weight is added to the total that EnvironmentGeneration passes to
		/// PropsGenerator along with the prop list.
		/// </summary>
		[SerializeField]
		int weight = 1;

		public float MinScale {
			get {
				return this.minScale;
			}
		}
		public float MaxScale {
			get {
				return this.maxScale;
			}
		}
		public int XLength {
			get {
				return this.xLength;
			}
		}
		public int ZLength {
			get {
				return this.zLength;
			}
		}
		public int MinRotation {
			get {
				return this.minRotation;
			}
		}
		public int MaxRotation {
			get {
				return this.maxRotation;
			}
		}
		public bool Rotation {
			get {
				return this.rotation;
			}
		}
		public float Offset {
			get {
				return this.offset;
			}
		}
		public int Weight {
			get {
				return this.weight;
			}
		}
	}
}
