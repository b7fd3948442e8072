/*
 * Finds feature settings by Features value and reports whether social and operations are locked by
 * comparing the player's level with each feature's MinValue.
 */
namespace BriroTia {
    public class FeatureModel : DataModel<FeatureVO> {
        private PlayerModel playerModel;
        private PVEMissionsModel PVEMissionsModel;
        private GameDataModel gameDataModel;

        public FeatureModel(PlayerModel playerModel, PVEMissionsModel PVEMissionsModel, GameDataModel gameDataModel) {
            this.playerModel = playerModel;
            this.PVEMissionsModel = PVEMissionsModel;
            this.gameDataModel = gameDataModel;
        }

        /// <summary>
        /// Linear scan of the stored features; returns the first match or null.
        /// </summary>
        public FeatureVO Get(Features f) {
            foreach (var feature in valueObjects) {
                if (feature.Value.Feature == f) {
                    return feature.Value;
                }
            }

            return null;
        }

        public bool IsSocialLocked() {
            FeatureVO social = Get(Features.Social);
            // Locked when the player is below MinValue or the feature is unavailable; with no
            // Social entry, Get returns null and this throws.
            return playerModel.Level.Value < social.MinValue || !social.IsAvailable;
        }

        public bool IsOperationsLocked() {
            FeatureVO operations = Get(Features.Operations);
            return playerModel.Level.Value < operations.MinValue;
        }
    }
}
