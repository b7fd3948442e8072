/*
 * Serializes a stats override as four ints and one int list. Type is stored as the enum's integer
 * value and cast back on read without a range check, so an unknown number comes back as an unnamed
 * enum value.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
	public class StatsOverrideVOSerializer : BaseDataSerializer<StatsOverrideVO>
	{
		public StatsOverrideVOSerializer()
		{
		}

		public override StatsOverrideVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// Each int reads as 0 when its key is absent or GetInt yields null, so a
				// DataObject written from null data reads back as Type 0, Id 0, Health 0 and
				// AttackValue 0.
				StatsOverrideType Type_data = (StatsOverrideType)(data.ContainsKey("Type") ? data.GetInt("Type") ?? 0 : 0);
				int Id_data = data.ContainsKey("Id") ? data.GetInt("Id") ?? 0 : 0;
				int Health_data = data.ContainsKey("Health") ? data.GetInt("Health") ?? 0 : 0;
				int AttackValue_data = data.ContainsKey("AttackValue") ? data.GetInt("AttackValue") ?? 0 : 0;
				List<int> BattleId_list = data.GetIntList("BattleId");

				return new StatsOverrideVO(Type_data, Id_data, Health_data, AttackValue_data, BattleId_list);
			}

			return null;
		}

		public override IDataObject ToIDataObject(StatsOverrideVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("Type", (int)data.Type);
				dataObject.AddInt("Id", data.Id);
				dataObject.AddInt("Health", data.Health);
				dataObject.AddInt("AttackValue", data.AttackValue);
				dataObject.AddIntList("BattleId", data.BattleId);
			}

			return dataObject;
		}
	}
}
