/*
 * Immutable request reporting how a battle ended: victory flag, stars, map, tombstones,
 * destruction percentage and count, and battle mode. Every value is stored exactly as passed, with
 * no validation.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class EndBattleRequestVO : IServiceRequestVO
    {
        #region Fields

        private readonly bool victory;
        private readonly int stars;
        private readonly int mapId;
        /// <summary>
        /// The list reference is kept, not copied, so later changes the caller makes to the list
        /// show through Tombstones.
        /// </summary>
        private readonly List<TombstoneVO> tombstones;
        /// <summary>
        /// No range is enforced; the float passes through unchanged.
        /// </summary>
        private readonly float percentageDestroyed;
        private readonly int buildingsDestroyed;
        private readonly BattleMode battleMode;

        #endregion

        #region Constructors

        public EndBattleRequestVO(bool victory, int stars, int mapId, List<TombstoneVO> tombstones, float percentageDestroyed, int buildingsDestroyed, BattleMode battleMode)
        {
            this.victory = victory;
            this.stars = stars;
            this.mapId = mapId;
            this.tombstones = tombstones;
            this.percentageDestroyed = percentageDestroyed;
            this.buildingsDestroyed = buildingsDestroyed;
            this.battleMode = battleMode;
        }

        #endregion

        #region Properties

        public bool Victory                 { get { return victory; } }
        public int Stars                    { get { return stars; } }
        public int MapId                    { get { return mapId; } }
        public List<TombstoneVO> Tombstones { get { return tombstones; } }
        public float PercentageDestroyed    { get { return percentageDestroyed; } }
        public int BuildingsDestroyed       { get { return buildingsDestroyed; } }
        public BattleMode BattleMode        { get { return battleMode; } }

        #endregion
    }
}
