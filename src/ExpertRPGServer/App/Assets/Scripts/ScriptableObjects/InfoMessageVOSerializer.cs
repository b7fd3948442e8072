/*
 * Maps InfoMessageVO to and from an IDataObject with the keys Message, Value and Type. A missing
 * Value reads back as 0, and a missing Type reads back as MessageType value 0. Null input gives
 * null on read and an empty object on write.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class InfoMessageVOSerializer : BaseDataSerializer<InfoMessageVO>
	{
		public override InfoMessageVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				string Message = data.GetString ("Message");
				int Value = (data.ContainsKey ("Value") && data.GetInt ("Value") != null) ? data.GetInt ("Value").Value : 0;
				// Type is stored as its integer and cast back, with no check that the number is a
				// defined MessageType.
				BriroTia.MessageType Type = (data.ContainsKey ("Type") && data.GetInt ("Type") != null) ? (BriroTia.MessageType)data.GetInt ("Type").Value : (BriroTia.MessageType)0;
				return new InfoMessageVO (Message, Value, Type);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (InfoMessageVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddString ("Message", data.Message);
				dataObject.AddInt ("Value", data.Value);
				dataObject.AddInt ("Type", (int)data.Type);
			}

			return dataObject;
		}
	}
}
