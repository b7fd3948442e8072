/*
 * Maps one crate reward between CrateRewardVO and IDataObject as three ints, Value, Amount and
 * Type, with Type stored as its enum's underlying int.
 */
using Zendenor;

namespace BriroTia
{
	public class CrateRewardVOSerializer : BaseDataSerializer<CrateRewardVO>
	{
		public CrateRewardVOSerializer()
		{
		}

		public override CrateRewardVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// Each field reads as 0 when the key is absent or holds null. The key check and
				// the null test guard the nullable GetInt result before it is cast.
				int Value = data.ContainsKey("Value") && data.GetInt("Value") != null ? (int) data.GetInt("Value") : 0;
				int Amount = data.ContainsKey("Amount") && data.GetInt("Amount") != null ? (int) data.GetInt("Amount") : 0;
				// The int is cast to CrateRewardType without a range check, so a missing Type
				// becomes the enum value 0.
				CrateRewardType Type = (CrateRewardType) (data.ContainsKey("Type") && data.GetInt("Type") != null ? (int) data.GetInt("Type") : 0);
				return new CrateRewardVO(Value, Amount, Type);
			}
			return null;
		}

		public override IDataObject ToIDataObject(CrateRewardVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddInt("Value", data.Value);
				dataObject.AddInt("Amount", data.Amount);
				dataObject.AddInt("Type", (int) data.Type);
			}
			return dataObject;
		}
	}
}
