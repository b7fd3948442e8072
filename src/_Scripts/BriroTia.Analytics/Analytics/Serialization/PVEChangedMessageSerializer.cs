/*
 * Converts a PVEChangedMessage to and from an IDataObject by passing its single Mission field to
 * PVEMissionVOSerializer under the "Mission" key, so the nested mission follows that serializer's
 * defaults and null handling.
 */
using Zendenor;

namespace BriroTia
{
    public class PVEChangedMessageSerializer : BaseDataSerializer<PVEChangedMessage>
    {
        public PVEChangedMessageSerializer() : base() {}

        public override PVEChangedMessage FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            PVEMissionVO l_Mission = new PVEMissionVOSerializer().FromIDataObject(data.GetDataObject("Mission"));
			return new PVEChangedMessage (l_Mission);
        }

        public override IDataObject ToIDataObject(PVEChangedMessage data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				// A null message is written as an empty object rather than as null.
				l_DataObject.AddDataObject ("Mission", new PVEMissionVOSerializer ().ToIDataObject (data.Mission));
			}
			return l_DataObject;
        }
    }
}
