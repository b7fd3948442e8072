/*
 * Converts a stone definition to and from an IDataObject. Id, Tier and the AlterStat enum travel
 * as ints, Name and Description as strings, and Levels as a float list.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
	public class StoneVOSerializer : BaseDataSerializer<StoneVO>
	{
		public StoneVOSerializer()
		{
		}

		public override StoneVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int Id_data = data.ContainsKey("Id") ? data.GetInt("Id") ?? 0 : 0;
				// Strings and the Levels list are taken exactly as GetString and GetFloatList
				// return them, with no default applied here.
				string Name_data = data.GetString("Name");
				int Tier_data = data.ContainsKey("Tier") ? data.GetInt("Tier") ?? 0 : 0;
				// AlterStat is cast from its stored int without validation, and a missing key
				// gives the enum value numbered 0.
				AlterProperty AlterStat_data = (AlterProperty)(data.ContainsKey("AlterStat") ? data.GetInt("AlterStat") ?? 0 : 0);
				string Description_data = data.GetString("Description");
				List<float> Levels_list = data.GetFloatList("Levels");

				return new StoneVO(Id_data, Name_data, Tier_data, AlterStat_data, Description_data, Levels_list);
			}

			return null;
		}

		public override IDataObject ToIDataObject(StoneVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("Id", data.Id);
				dataObject.AddString("Name", data.Name);
				dataObject.AddInt("Tier", data.Tier);
				dataObject.AddInt("AlterStat", (int)data.AlterStat);
				dataObject.AddString("Description", data.Description);
				dataObject.AddFloatList("Levels", data.Levels);
			}

			return dataObject;
		}
	}
}
