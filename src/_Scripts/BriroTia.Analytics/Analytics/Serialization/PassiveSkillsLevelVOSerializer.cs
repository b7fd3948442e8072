/*
 * Maps a PassiveSkillsLevelVO to and from an IDataObject, reading absent or valueless numbers as 0
 * and passing the nested PassiveSkillStats through SkillStatsVOSerializer.
 */
using Zendenor;

namespace BriroTia
{
    public class PassiveSkillsLevelVOSerializer : BaseDataSerializer<PassiveSkillsLevelVO>
    {
        public PassiveSkillsLevelVOSerializer() : base() {}

        public override PassiveSkillsLevelVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            int l_Id = (data.ContainsKey("Id") && data.GetInt("Id").HasValue) ? data.GetInt("Id").Value : 0;
			int l_PassiveSkillId = (data.ContainsKey("PassiveSkillId") && data.GetInt("PassiveSkillId").HasValue) ? data.GetInt("PassiveSkillId").Value : 0;
			int l_Level = (data.ContainsKey("Level") && data.GetInt("Level").HasValue) ? data.GetInt("Level").Value : 0;
			// Duration is read with GetFloat and written with AddFloat, so it must stay a float on
			// both sides; the literal 0 default converts to 0f.
			float l_Duration = (data.ContainsKey("Duration") && data.GetFloat("Duration").HasValue) ? data.GetFloat("Duration").Value : 0;
			SkillStatsVO l_PassiveSkillStats = new SkillStatsVOSerializer().FromIDataObject(data.GetDataObject("PassiveSkillStats"));
			return new PassiveSkillsLevelVO (l_Id, l_PassiveSkillId, l_Level, l_Duration, l_PassiveSkillStats);
        }

        public override IDataObject ToIDataObject(PassiveSkillsLevelVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				l_DataObject.AddInt ("Id", data.Id);
				l_DataObject.AddInt ("PassiveSkillId", data.PassiveSkillId);
				l_DataObject.AddInt ("Level", data.Level);
				l_DataObject.AddFloat ("Duration", data.Duration);
				// The stats are nested as a child object rather than flattened, so reading them
				// back needs the same "PassiveSkillStats" key.
				l_DataObject.AddDataObject ("PassiveSkillStats", new SkillStatsVOSerializer ().ToIDataObject (data.PassiveSkillStats));
			}
			return l_DataObject;
        }
    }
}
