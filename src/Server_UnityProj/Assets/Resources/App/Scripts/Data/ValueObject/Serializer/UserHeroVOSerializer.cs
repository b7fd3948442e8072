/*
 * Serializes a user's hero record. It holds ints for Id, Level, Tokens, DeckIndex and StoneId, the
 * booleans IsNew and IsJustUnlocked, and the float ActiveStoneEndTime.
 */
using Zendenor;

namespace BriroTia
{
	public class UserHeroVOSerializer : BaseDataSerializer<UserHeroVO>
	{
		public UserHeroVOSerializer()
		{
		}

		public override UserHeroVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int Id_data = data.ContainsKey("Id") ? data.GetInt("Id") ?? 0 : 0;
				int Level_data = data.ContainsKey("Level") ? data.GetInt("Level") ?? 0 : 0;
				int Tokens_data = data.ContainsKey("Tokens") ? data.GetInt("Tokens") ?? 0 : 0;
				int DeckIndex_data = data.ContainsKey("DeckIndex") ? data.GetInt("DeckIndex") ?? 0 : 0;
				// Booleans default to false and numbers to 0 or 0f when a key is missing or its
				// getter yields null. For example, an object holding only Id 7 and Level 3 reads
				// back with Tokens 0, StoneId 0, ActiveStoneEndTime 0f and both flags false.
				bool IsNew_data = data.ContainsKey("IsNew") ? data.GetBoolean("IsNew") ?? false : false;
				bool IsJustUnlocked_data = data.ContainsKey("IsJustUnlocked") ? data.GetBoolean("IsJustUnlocked") ?? false : false;
				int StoneId_data = data.ContainsKey("StoneId") ? data.GetInt("StoneId") ?? 0 : 0;
				// ActiveStoneEndTime is a float on both sides, so it keeps only single-precision
				// accuracy.
				float ActiveStoneEndTime_data = data.ContainsKey("ActiveStoneEndTime") ? data.GetFloat("ActiveStoneEndTime") ?? 0f : 0f;

				return new UserHeroVO(Id_data, Level_data, Tokens_data, DeckIndex_data, IsNew_data, IsJustUnlocked_data, StoneId_data, ActiveStoneEndTime_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UserHeroVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("Id", data.Id);
				dataObject.AddInt("Level", data.Level);
				dataObject.AddInt("Tokens", data.Tokens);
				dataObject.AddInt("DeckIndex", data.DeckIndex);
				dataObject.AddBoolean("IsNew", data.IsNew);
				dataObject.AddBoolean("IsJustUnlocked", data.IsJustUnlocked);
				dataObject.AddInt("StoneId", data.StoneId);
				dataObject.AddFloat("ActiveStoneEndTime", data.ActiveStoneEndTime);
			}

			return dataObject;
		}
	}
}
