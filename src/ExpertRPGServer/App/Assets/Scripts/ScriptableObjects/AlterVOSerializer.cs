/*
 * Converts an AlterVO to and from a data object. It holds two integer ids and a floating text
 * string.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AlterVOSerializer : BaseDataSerializer<AlterVO>
	{
		public override AlterVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				// The integer fields default to 0 when absent or null, while FloatingText is read
				// directly with GetString and gets no default of its own.
				int Id = (data.ContainsKey ("Id") && data.GetInt ("Id") != null) ? data.GetInt ("Id").Value : 0;
				int IconId = (data.ContainsKey ("IconId") && data.GetInt ("IconId") != null) ? data.GetInt ("IconId").Value : 0;
				string FloatingText = data.GetString ("FloatingText");
				return new AlterVO (Id, IconId, FloatingText);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AlterVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("Id", data.Id);
				dataObject.AddInt ("IconId", data.IconId);
				dataObject.AddString ("FloatingText", data.FloatingText);
			}

			return dataObject;
		}
	}
}
