/*
 * Maps a PassiveSkillsVO to and from an IDataObject, storing ids as ints, name and description as
 * strings, and the additional effect ids as an int list under one key.
 */
using System.Collections.Generic;
using Zendenor;

namespace BriroTia
{
    public class PassiveSkillsVOSerializer : BaseDataSerializer<PassiveSkillsVO>
    {
        public PassiveSkillsVOSerializer() : base() {}

        public override PassiveSkillsVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            int l_Id = (data.ContainsKey("Id") && data.GetInt("Id").HasValue) ? data.GetInt("Id").Value : 0;
			string l_Name = data.GetString("Name");
			string l_Description = data.GetString("Description");
			// OnPassiveSkillEffectId and PrefabAssetId fall back to 0 when their keys are absent
			// or hold no value.
			int l_OnPassiveSkillEffectId = (data.ContainsKey("OnPassiveSkillEffectId") && data.GetInt("OnPassiveSkillEffectId").HasValue) ? data.GetInt("OnPassiveSkillEffectId").Value : 0;
			int l_PrefabAssetId = (data.ContainsKey("PrefabAssetId") && data.GetInt("PrefabAssetId").HasValue) ? data.GetInt("PrefabAssetId").Value : 0;
			// Unlike the scalar fields, the list gets no substitute value, so whatever GetIntList
			// returns for this key is passed to the constructor as is.
			List<int> l_OnPassiveSkillAdditionalEffectId = data.GetIntList("OnPassiveSkillAdditionalEffectId");
			return new PassiveSkillsVO (l_Id, l_Name, l_Description, l_OnPassiveSkillEffectId, l_PrefabAssetId, l_OnPassiveSkillAdditionalEffectId);
        }

        public override IDataObject ToIDataObject(PassiveSkillsVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				l_DataObject.AddInt ("Id", data.Id);
				l_DataObject.AddString ("Name", data.Name);
				l_DataObject.AddString ("Description", data.Description);
				l_DataObject.AddInt ("OnPassiveSkillEffectId", data.OnPassiveSkillEffectId);
				l_DataObject.AddInt ("PrefabAssetId", data.PrefabAssetId);
				l_DataObject.AddIntList ("OnPassiveSkillAdditionalEffectId", data.OnPassiveSkillAdditionalEffectId);
			}
			return l_DataObject;
        }
    }
}
