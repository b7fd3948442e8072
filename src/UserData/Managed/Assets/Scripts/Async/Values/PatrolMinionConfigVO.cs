/*
 * Read-only settings for patrolling minions: minion counts for the mothership and per building, a
 * minimum and maximum time a minion stays in a building, a radius around buildings, the minion id
 * used in the mothership, and a minimum and maximum number of going-and-coming trips. All eight
 * values are set once by the constructor.
 */
using System;

namespace BriroTia
{
    public class PatrolMinionConfigVO
    {
        private readonly Int32 nbminioninmothership;
        private readonly Int32 nbminionbybuilding;
        /// <summary>
        /// The minimum and maximum pairs, for time in a building and for going-and-comings, are
        /// stored as given; nothing here checks that the minimum does not exceed the maximum.
        /// </summary>
        private readonly float minimumtimeminioninbuilding;
        private readonly float maximumtimeminioninbuilding;
        private readonly float distanceradiusfrombuilding;
        private readonly Int32 mothershipminionid;
        private readonly Int32 minimumgoingandcomings;
        private readonly Int32 maximumgoingandcomings;

        /// <summary>
        /// Adjacent parameters share types: the first two Int32 counts, then the three floats, then
        /// mothershipminionid with the two trip counts as Int32. Swapping positions within a run
        /// compiles without error.
        /// </summary>
        public PatrolMinionConfigVO(Int32 nbminioninmothership, Int32 nbminionbybuilding, float minimumtimeminioninbuilding,
            float maximumtimeminioninbuilding, float distanceradiusfrombuilding, Int32 mothershipminionid,
            Int32 minimumgoingandcomings, Int32 maximumgoingandcomings)
        {
            this.nbminioninmothership = nbminioninmothership;
            this.nbminionbybuilding = nbminionbybuilding;
            this.minimumtimeminioninbuilding = minimumtimeminioninbuilding;
            this.maximumtimeminioninbuilding = maximumtimeminioninbuilding;
            this.distanceradiusfrombuilding = distanceradiusfrombuilding;
            this.mothershipminionid = mothershipminionid;
            this.minimumgoingandcomings = minimumgoingandcomings;
            this.maximumgoingandcomings = maximumgoingandcomings;
        }

        public Int32 NbMinionInMothership                   { get { return nbminioninmothership; } }
        public Int32 NbMinionByBuilding                     { get { return nbminionbybuilding; } }
        public float MinimumTimeMinionInBuilding            { get { return minimumtimeminioninbuilding; } }
        public float MaximumTimeMinionInBuilding            { get { return maximumtimeminioninbuilding; } }
        public float DistanceRadiusFromBuilding             { get { return distanceradiusfrombuilding; } }
        public Int32 MothershipMinionId                     { get { return mothershipminionid; } }
        public Int32 MinimumGoingAndComings                 { get { return minimumgoingandcomings; } }
        public Int32 MaximumGoingAndComings                 { get { return maximumgoingandcomings; } }
    }
}
