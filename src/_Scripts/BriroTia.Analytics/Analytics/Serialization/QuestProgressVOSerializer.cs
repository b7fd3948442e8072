/*
 * Maps a QuestProgressVO to and from an IDataObject: two enums stored as ints, progress, slot and
 * time values as ints, name and description as strings, a nested Reward via ResourcesVOSerializer
 * and one boolean. Absent or valueless numbers read as 0 and the boolean as false, so an empty
 * object reads as a quest with zero progress and zero target.
 */
using Zendenor;

namespace BriroTia
{
    public class QuestProgressVOSerializer : BaseDataSerializer<QuestProgressVO>
    {
        public QuestProgressVOSerializer() : base() {}

        public override QuestProgressVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            // Both enums are cast from the stored int without a range check, so a missing Status
            // or Condition gives the enum's 0 value.
            QuestStatus l_Status = (QuestStatus)((data.ContainsKey("Status") && data.GetInt("Status").HasValue) ? data.GetInt("Status").Value : 0);
			QuestCondition l_Condition = (QuestCondition)((data.ContainsKey("Condition") && data.GetInt("Condition").HasValue) ? data.GetInt("Condition").Value : 0);
			// ProgressValue and TargetValue are read separately and nothing here relates them, so
			// a source with ProgressValue 5 and TargetValue 3 passes through unchanged.
			int l_ProgressValue = (data.ContainsKey("ProgressValue") && data.GetInt("ProgressValue").HasValue) ? data.GetInt("ProgressValue").Value : 0;
			int l_TargetValue = (data.ContainsKey("TargetValue") && data.GetInt("TargetValue").HasValue) ? data.GetInt("TargetValue").Value : 0;
			string l_Name = data.GetString("Name");
			ResourcesVO l_Reward = new ResourcesVOSerializer().FromIDataObject(data.GetDataObject("Reward"));
			int l_SlotIndex = (data.ContainsKey("SlotIndex") && data.GetInt("SlotIndex").HasValue) ? data.GetInt("SlotIndex").Value : 0;
			// EndCooldownTime and StartTime are plain ints with a 0 default, and no unit or
			// conversion is applied in either direction.
			int l_EndCooldownTime = (data.ContainsKey("EndCooldownTime") && data.GetInt("EndCooldownTime").HasValue) ? data.GetInt("EndCooldownTime").Value : 0;
			int l_StartTime = (data.ContainsKey("StartTime") && data.GetInt("StartTime").HasValue) ? data.GetInt("StartTime").Value : 0;
			string l_Description = data.GetString("Description");
			int l_Requirement = (data.ContainsKey("Requirement") && data.GetInt("Requirement").HasValue) ? data.GetInt("Requirement").Value : 0;
			bool l_IsDiscardable = (data.ContainsKey("IsDiscardable") && data.GetBoolean("IsDiscardable").HasValue) ? data.GetBoolean("IsDiscardable").Value : false;
			return new QuestProgressVO (l_Status, l_Condition, l_ProgressValue, l_TargetValue, l_Name, l_Reward, l_SlotIndex, l_EndCooldownTime, l_StartTime, l_Description, l_Requirement, l_IsDiscardable);
        }

        public override IDataObject ToIDataObject(QuestProgressVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				// Enums are written as their int values to match the casts on reading.
				l_DataObject.AddInt ("Status", (int)data.Status);
				l_DataObject.AddInt ("Condition", (int)data.Condition);
				l_DataObject.AddInt ("ProgressValue", data.ProgressValue);
				l_DataObject.AddInt ("TargetValue", data.TargetValue);
				l_DataObject.AddString ("Name", data.Name);
				l_DataObject.AddDataObject ("Reward", new ResourcesVOSerializer ().ToIDataObject (data.Reward));
				l_DataObject.AddInt ("SlotIndex", data.SlotIndex);
				l_DataObject.AddInt ("EndCooldownTime", data.EndCooldownTime);
				l_DataObject.AddInt ("StartTime", data.StartTime);
				l_DataObject.AddString ("Description", data.Description);
				l_DataObject.AddInt ("Requirement", data.Requirement);
				l_DataObject.AddBoolean ("IsDiscardable", data.IsDiscardable);
			}
			return l_DataObject;
        }
    }
}
