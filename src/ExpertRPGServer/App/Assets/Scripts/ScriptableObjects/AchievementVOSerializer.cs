/*
 * Converts an achievement value object to and from a data object that holds only its integer Id. A
 * missing or null Id reads back as 0.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AchievementVOSerializer : BaseDataSerializer<AchievementVO>
	{
		public override AchievementVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				int Id = (data.ContainsKey ("Id") && data.GetInt ("Id") != null) ? data.GetInt ("Id").Value : 0;
				return new AchievementVO (Id);
			}

			// Null input gives null here, while ToIDataObject turns a null achievement into an
			// empty data object.
			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AchievementVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("Id", data.Id);
			}

			return dataObject;
		}
	}
}
