/*
 * Immutable feature record identified by Id. It pairs a display name and description with an
 * availability flag, a Features value and a minimum value. It implements IIdentifiableItemVO, so
 * it exposes Id the same way other identifiable records do.
 */
namespace BriroTia
{
    public class FeatureVO : IIdentifiableItemVO
    {
        #region Fields

        private readonly int id;
        private readonly string name;
        private readonly string description;
        private readonly bool isAvailable;
        private readonly Features feature;
        /// <summary>
        /// Stored as given; this class never compares it with anything.
        /// </summary>
        private readonly int minValue;

        #endregion

        #region Constructors

        public FeatureVO(int id, string name, string description, bool isAvailable, Features feature, int minValue)
        {
            this.id = id;
            this.name = name;
            this.description = description;
            this.isAvailable = isAvailable;
            this.feature = feature;
            this.minValue = minValue;
        }

        #endregion

        #region Properties

        public int Id             { get { return id; } }
        public string Name        { get { return name; } }
        public string Description { get { return description; } }
        public bool IsAvailable   { get { return isAvailable; } }
        public Features Feature   { get { return feature; } }
        public int MinValue       { get { return minValue; } }

        #endregion
    }
}
