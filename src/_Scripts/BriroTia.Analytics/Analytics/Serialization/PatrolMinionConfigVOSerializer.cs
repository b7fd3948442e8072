/*
 * Maps a PatrolMinionConfigVO to and from an IDataObject, holding counts and ids as ints and the
 * time and distance settings as floats. Every numeric key falls back to 0 when absent or without a
 * value, so an empty object reads as a configuration with every count, time and radius at zero.
 */
using Zendenor;

namespace BriroTia
{
    public class PatrolMinionConfigVOSerializer : BaseDataSerializer<PatrolMinionConfigVO>
    {
        public PatrolMinionConfigVOSerializer() : base() {}

        public override PatrolMinionConfigVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            int l_NbMinionInMothership = (data.ContainsKey("NbMinionInMothership") && data.GetInt("NbMinionInMothership").HasValue) ? data.GetInt("NbMinionInMothership").Value : 0;
			int l_NbMinionByBuilding = (data.ContainsKey("NbMinionByBuilding") && data.GetInt("NbMinionByBuilding").HasValue) ? data.GetInt("NbMinionByBuilding").Value : 0;
			// The minimum and maximum times are read independently, with no check that one is
			// below the other, so a source with minimum 5 and maximum 2 is passed on unchanged.
			float l_MinimumTimeMinionInBuilding = (data.ContainsKey("MinimumTimeMinionInBuilding") && data.GetFloat("MinimumTimeMinionInBuilding").HasValue) ? data.GetFloat("MinimumTimeMinionInBuilding").Value : 0;
			float l_MaximumTimeMinionInBuilding = (data.ContainsKey("MaximumTimeMinionInBuilding") && data.GetFloat("MaximumTimeMinionInBuilding").HasValue) ? data.GetFloat("MaximumTimeMinionInBuilding").Value : 0;
			float l_DistanceRadiusFromBuilding = (data.ContainsKey("DistanceRadiusFromBuilding") && data.GetFloat("DistanceRadiusFromBuilding").HasValue) ? data.GetFloat("DistanceRadiusFromBuilding").Value : 0;
			int l_MothershipMinionId = (data.ContainsKey("MothershipMinionId") && data.GetInt("MothershipMinionId").HasValue) ? data.GetInt("MothershipMinionId").Value : 0;
			// The going-and-coming bounds are likewise read one by one with a 0 default, so a
			// source holding only MaximumGoingAndComings 3 gives minimum 0 and maximum 3.
			int l_MinimumGoingAndComings = (data.ContainsKey("MinimumGoingAndComings") && data.GetInt("MinimumGoingAndComings").HasValue) ? data.GetInt("MinimumGoingAndComings").Value : 0;
			int l_MaximumGoingAndComings = (data.ContainsKey("MaximumGoingAndComings") && data.GetInt("MaximumGoingAndComings").HasValue) ? data.GetInt("MaximumGoingAndComings").Value : 0;
			return new PatrolMinionConfigVO (l_NbMinionInMothership, l_NbMinionByBuilding, l_MinimumTimeMinionInBuilding, l_MaximumTimeMinionInBuilding, l_DistanceRadiusFromBuilding, l_MothershipMinionId, l_MinimumGoingAndComings, l_MaximumGoingAndComings);
        }

        public override IDataObject ToIDataObject(PatrolMinionConfigVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				// Keys are written with the same spelling as they are read; a key renamed only
				// here would read back as 0 rather than fail.
				l_DataObject.AddInt ("NbMinionInMothership", data.NbMinionInMothership);
				l_DataObject.AddInt ("NbMinionByBuilding", data.NbMinionByBuilding);
				l_DataObject.AddFloat ("MinimumTimeMinionInBuilding", data.MinimumTimeMinionInBuilding);
				l_DataObject.AddFloat ("MaximumTimeMinionInBuilding", data.MaximumTimeMinionInBuilding);
				l_DataObject.AddFloat ("DistanceRadiusFromBuilding", data.DistanceRadiusFromBuilding);
				l_DataObject.AddInt ("MothershipMinionId", data.MothershipMinionId);
				l_DataObject.AddInt ("MinimumGoingAndComings", data.MinimumGoingAndComings);
				l_DataObject.AddInt ("MaximumGoingAndComings", data.MaximumGoingAndComings);
			}
			return l_DataObject;
        }
    }
}
