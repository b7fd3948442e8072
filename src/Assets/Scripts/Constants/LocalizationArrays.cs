/*
 * Holds localization keys for loading-screen tips and defeat tips as public static arrays. Entries
 * are keys to localize, not display text.
 */
namespace BriroTia
{
    public static class LocalizationArrays
    {
		/// <summary>
		/// Eleven keys, at indices 0 to 10.
		/// </summary>
		public static string[] LoadingTips = new string[] {
			"RC_GENERAL_LOADING_001",
			"RC_GENERAL_LOADING_002",
			"RC_GENERAL_LOADING_003",
			"RC_GENERAL_LOADING_004",
			"RC_GENERAL_LOADING_005",
			"RC_GENERAL_LOADING_006",
			"RC_GENERAL_LOADING_007",
			"RC_GENERAL_LOADING_008",
			"RC_GENERAL_LOADING_009",
			"RC_GENERAL_LOADING_010",
			"RC_GENERAL_LOADING_011"
		};

			/// <summary>
			/// Ten keys, at indices 0 to 9.
			/// </summary>
			public static string[] DefeatTips = new string[] {
			"RC_GENERAL_TIP_001",
			"RC_GENERAL_TIP_002",
			"RC_GENERAL_TIP_003",
			"RC_GENERAL_TIP_004",
			"RC_GENERAL_TIP_005",
			"RC_GENERAL_TIP_006",
			"RC_GENERAL_TIP_007",
			"RC_GENERAL_TIP_008",
			"RC_GENERAL_TIP_009",
			"RC_GENERAL_TIP_010"
		};
	}
}
