/*
 * Turns resource amounts and durations into gem costs by piecewise linear interpolation between
 * the threshold and cost pairs in GameConfigsVO. Both methods return 0 for zero or negative input.
 */
using System.Linq;
using UnityEngine;

namespace BriroTia {
	public class GemsCalculator {
		private GameConfigsVO gameConfigsVO;

		public GemsCalculator(GameDataModel gamedataModel) {
			this.gameConfigsVO = gamedataModel.GameConfigs;
		}

		/// <summary>
		/// Index i of the ranges array pairs with index i of the gems array, and results round up.
		/// With ranges [100, 1000, 10000] and gems [1, 10, 60], 550 gives (550-100)/(900/9)+1 =
		/// 5.5, which rounds up to 6.
		/// </summary>
		public int ResourceToGems(int resources) {
			float[] ranges = this.gameConfigsVO.GemsCalculatorResourcesToGemsRanges.Select(value => (float)value).ToArray();
			float[] gems = this.gameConfigsVO.GemsCalculatorResourcesToGemsCost.Select(value => (float)value).ToArray();

			if (resources < 0) {
				return 0;
			}
			else if (resources == 0) {
				return 0;
			}
			else if (resources <= ranges[0]) {
				return (int)gems[0];
			}
			else {
				// The loop stops before the last threshold, so any amount above the second-to-last
				// threshold, including amounts past the last one, uses the final segment's line
				// extended.
				for (int i = 1; i < ranges.Length - 1; i++) {
					if (resources <= ranges[i]) {
						return (int)Mathf.Ceil((resources - ranges[i - 1]) / ((ranges[i] - ranges[i - 1]) / (gems[i] - gems[i - 1])) + gems[i - 1]);
					}
				}
				return (int)Mathf.Ceil((resources - ranges[ranges.Length - 2]) / ((ranges[ranges.Length - 1] - ranges[ranges.Length - 2]) / (gems[gems.Length - 1] - gems[gems.Length - 2])) + gems[gems.Length - 2]);
			}
		}

		/// <summary>
		/// Reads four entries from each array and rounds down. Durations up to ranges[0] always
		/// cost 1, and durations beyond ranges[3] extend the last segment without a cap.
		/// </summary>
		public int TimeToGems(int seconds) {
			float[] ranges = this.gameConfigsVO.GemsCalculatorTimeToGemsRanges.Select(value => (float)value).ToArray();
			float[] gems = this.gameConfigsVO.GemsCalculatorTimeToGemsCost.Select(value => (float)value).ToArray();

			int calculatedGems = 0;

			if (seconds < 0) {
				calculatedGems = 0;
			}
			else if (seconds == 0) {
				calculatedGems = 0;
			}
			else if (seconds <= ranges[0]) {
				calculatedGems = 1;
			}
			else if (seconds <= ranges[1]) {
				calculatedGems = (int)Mathf.Floor((seconds - ranges[0]) / ((ranges[1] - ranges[0]) / (gems[1] - gems[0])) + gems[0]);
			}
			else if (seconds <= ranges[2]) {
				calculatedGems = (int)Mathf.Floor((seconds - ranges[1]) / ((ranges[2] - ranges[1]) / (gems[2] - gems[1])) + gems[1]);
			}
			else {
				calculatedGems = (int)Mathf.Floor((seconds - ranges[2]) / ((ranges[3] - ranges[2]) / (gems[3] - gems[2])) + gems[2]);
			}

			return calculatedGems;
		}

	}
}
