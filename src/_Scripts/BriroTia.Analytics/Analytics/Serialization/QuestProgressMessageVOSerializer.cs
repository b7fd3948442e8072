/*
 * Maps a QuestProgressMessageVO to and from an IDataObject whose "Quests" key holds a list of
 * child objects, each converted by QuestProgressVOSerializer.
 */
using System.Collections.Generic;
using Zendenor;

namespace BriroTia
{
    public class QuestProgressMessageVOSerializer : BaseDataSerializer<QuestProgressMessageVO>
    {
        public QuestProgressMessageVOSerializer() : base() {}

        public override QuestProgressMessageVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            List<QuestProgressVO> l_Quests = null;
            List<IDataObject> l_QuestsDataList = data.GetDataObjectList("Quests");
			// A missing list becomes an empty list, so Quests is never null after reading; a list
			// of 3 entries gives 3 quests in the same order, and a null entry stays null.
			if(l_QuestsDataList != null) {
				int l_count = l_QuestsDataList.Count;
				l_Quests = new List<QuestProgressVO>(l_count);
				for(int i = 0; i < l_count; i++) {
					l_Quests.Add(new QuestProgressVOSerializer().FromIDataObject(l_QuestsDataList[i]));
				}
			}
			else {
				l_Quests = new List<QuestProgressVO>();
			}
			return new QuestProgressMessageVO (l_Quests);
        }

        public override IDataObject ToIDataObject(QuestProgressMessageVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				List<IDataObject> l_QuestsDataList = new List<IDataObject>();
				// data.Quests.Count is read directly, so Quests must be non-null here, as
				// FromIDataObject always leaves it.
				for(int i = 0, l_count = data.Quests.Count; i < l_count; i++)
				{
					l_QuestsDataList.Add(new QuestProgressVOSerializer().ToIDataObject(data.Quests[i]));
				}
				l_DataObject.AddDataObjectList ("Quests", l_QuestsDataList);
			}
			return l_DataObject;
        }
    }
}
