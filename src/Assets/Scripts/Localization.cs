/*
 * Serializable holder for a single string value.
 */
using UnityEngine;

namespace BriroTia {
	[System.Serializable]
	public class Localization {
		public string value;
	}
}
