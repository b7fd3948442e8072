/*
 * Maps a PVEMissionVO to and from an IDataObject field by field, with the nested Reward handled by
 * ResourcesVOSerializer. Reading substitutes 0 or false for any numeric or boolean key that is
 * absent or holds no value, while strings are taken as GetString returns them. The constructor
 * call depends on its argument order matching PVEMissionVO's constructor, so adding a field means
 * editing both methods and that call.
 */
using Zendenor;

namespace BriroTia
{
    public class PVEMissionVOSerializer : BaseDataSerializer<PVEMissionVO>
    {
        public PVEMissionVOSerializer() : base() {}

        public override PVEMissionVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            // ContainsKey is checked first and then HasValue, so data without "Id", or with a null
            // Id, gives Id 0; a mission stored with Id 0 cannot be told apart from one with no Id.
            int l_Id = (data.ContainsKey("Id") && data.GetInt("Id").HasValue) ? data.GetInt("Id").Value : 0;
			ResourcesVO l_Reward = new ResourcesVOSerializer().FromIDataObject(data.GetDataObject("Reward"));
			int l_DependencyId = (data.ContainsKey("DependencyId") && data.GetInt("DependencyId").HasValue) ? data.GetInt("DependencyId").Value : 0;
			int l_CampaignId = (data.ContainsKey("CampaignId") && data.GetInt("CampaignId").HasValue) ? data.GetInt("CampaignId").Value : 0;
			int l_Stars = (data.ContainsKey("Stars") && data.GetInt("Stars").HasValue) ? data.GetInt("Stars").Value : 0;
			string l_Name = data.GetString("Name");
			bool l_IsLocked = (data.ContainsKey("IsLocked") && data.GetBoolean("IsLocked").HasValue) ? data.GetBoolean("IsLocked").Value : false;
			bool l_IsCompleted = (data.ContainsKey("IsCompleted") && data.GetBoolean("IsCompleted").HasValue) ? data.GetBoolean("IsCompleted").Value : false;
			int l_SortOrder = (data.ContainsKey("SortOrder") && data.GetInt("SortOrder").HasValue) ? data.GetInt("SortOrder").Value : 0;
			int l_EnvironmentId = (data.ContainsKey("EnvironmentId") && data.GetInt("EnvironmentId").HasValue) ? data.GetInt("EnvironmentId").Value : 0;
			// The UI position is stored under the short keys "x" and "y", not under names matching
			// the properties, and both methods must keep using these keys.
			int l_UIPositionX = (data.ContainsKey("x") && data.GetInt("x").HasValue) ? data.GetInt("x").Value : 0;
			int l_UIPositionY = (data.ContainsKey("y") && data.GetInt("y").HasValue) ? data.GetInt("y").Value : 0;
			string l_Description = data.GetString("Description");
			int l_RewardHeroId = (data.ContainsKey("RewardHeroId") && data.GetInt("RewardHeroId").HasValue) ? data.GetInt("RewardHeroId").Value : 0;
			int l_RewardTokenAmount = (data.ContainsKey("RewardTokenAmount") && data.GetInt("RewardTokenAmount").HasValue) ? data.GetInt("RewardTokenAmount").Value : 0;
			// Arguments are positional, so swapping two ints here would compile and quietly swap
			// the fields.
			return new PVEMissionVO (l_Id, l_Reward, l_DependencyId, l_CampaignId, l_Stars, l_Name, l_IsLocked, l_IsCompleted, l_SortOrder, l_EnvironmentId, l_UIPositionX, l_UIPositionY, l_Description, l_RewardHeroId, l_RewardTokenAmount);
        }

        public override IDataObject ToIDataObject(PVEMissionVO data)
        {
			IDataObject l_DataObject = new DataObject();
			// A null mission still returns a new, empty DataObject, and reading that back gives a
			// mission with every number 0 and every flag false, not null.
			if(data != null)
			{
				l_DataObject.AddInt ("Id", data.Id);
				l_DataObject.AddDataObject ("Reward", new ResourcesVOSerializer ().ToIDataObject (data.Reward));
				l_DataObject.AddInt ("DependencyId", data.DependencyId);
				l_DataObject.AddInt ("CampaignId", data.CampaignId);
				l_DataObject.AddInt ("Stars", data.Stars);
				l_DataObject.AddString ("Name", data.Name);
				l_DataObject.AddBoolean ("IsLocked", data.IsLocked);
				l_DataObject.AddBoolean ("IsCompleted", data.IsCompleted);
				l_DataObject.AddInt ("SortOrder", data.SortOrder);
				l_DataObject.AddInt ("EnvironmentId", data.EnvironmentId);
				l_DataObject.AddInt ("x", data.UIPositionX);
				l_DataObject.AddInt ("y", data.UIPositionY);
				l_DataObject.AddString ("Description", data.Description);
				l_DataObject.AddInt ("RewardHeroId", data.RewardHeroId);
				l_DataObject.AddInt ("RewardTokenAmount", data.RewardTokenAmount);
			}
			return l_DataObject;
        }
    }
}
