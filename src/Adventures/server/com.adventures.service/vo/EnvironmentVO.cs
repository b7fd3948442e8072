/*
 * Immutable description of an environment identified by Id. It holds resource ids for material,
 * ramp, tiles, frame, planet and illustration, a list of prop resource ids with per-tile minimum
 * and maximum counts, two audio names and three display texts. Everything is set in the one
 * constructor and read through getters; nothing is validated or derived.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class EnvironmentVO : IIdentifiableItemVO
    {
        #region Fields

        private readonly int id;
        private readonly int materialResourceId;
        private readonly int rampResourceId;
        private readonly int tilesResourceId;
        /// <summary>
        /// Holds a list of ids despite the singular name; the list is shared with the caller rather
        /// than copied, so edits made to it later are visible here.
        /// </summary>
        private readonly List<int> propsResourceId;
        /// <summary>
        /// The minimum and maximum are stored independently; this class does not enforce that the
        /// minimum stays at or below the maximum.
        /// </summary>
        private readonly int minPropsPerTile;
        private readonly int maxPropsPerTile;
        private readonly int frameResourceId;
        private readonly int planetResourceId;
        /// <summary>
        /// Audio names are plain strings stored as given, null included.
        /// </summary>
        private readonly string ambienceLoopName;
        private readonly string battleMusicName;
        private readonly string name;
        private readonly string location;
        private readonly string description;
        private readonly int illustrationId;

        #endregion

        #region Constructors

        /// <summary>
        /// The fifteen parameters map one-to-one onto the fields in declaration order; several
        /// neighbouring ones are ints, so swapping two of them still compiles and call sites must
        /// follow this exact order.
        /// </summary>
        public EnvironmentVO(int id, int materialResourceId, int rampResourceId, int tilesResourceId, List<int> propsResourceId, int minPropsPerTile, int maxPropsPerTile, int frameResourceId, int planetResourceId, string ambienceLoopName, string battleMusicName, string name, string location, string description, int illustrationId)
        {
            this.id = id;
            this.materialResourceId = materialResourceId;
            this.rampResourceId = rampResourceId;
            this.tilesResourceId = tilesResourceId;
            this.propsResourceId = propsResourceId;
            this.minPropsPerTile = minPropsPerTile;
            this.maxPropsPerTile = maxPropsPerTile;
            this.frameResourceId = frameResourceId;
            this.planetResourceId = planetResourceId;
            this.ambienceLoopName = ambienceLoopName;
            this.battleMusicName = battleMusicName;
            this.name = name;
            this.location = location;
            this.description = description;
            this.illustrationId = illustrationId;
        }

        #endregion

        #region Properties

        public int Id                    { get { return id; } }
        public int MaterialResourceId    { get { return materialResourceId; } }
        public int RampResourceId        { get { return rampResourceId; } }
        public int TilesResourceId       { get { return tilesResourceId; } }
        public List<int> PropsResourceId { get { return propsResourceId; } }
        public int MinPropsPerTile       { get { return minPropsPerTile; } }
        public int MaxPropsPerTile       { get { return maxPropsPerTile; } }
        public int FrameResourceId       { get { return frameResourceId; } }
        public int PlanetResourceId      { get { return planetResourceId; } }
        public string AmbienceLoopName   { get { return ambienceLoopName; } }
        public string BattleMusicName    { get { return battleMusicName; } }
        public string Name               { get { return name; } }
        public string Location           { get { return location; } }
        public string Description        { get { return description; } }
        public int IllustrationId        { get { return illustrationId; } }

        #endregion
    }
}
