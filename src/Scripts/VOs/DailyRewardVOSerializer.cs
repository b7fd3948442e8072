/*
 * Maps a daily reward entry between DailyRewardVO and IDataObject. The entry has ids, a sort
 * order, an availability flag, a nested Reward handled by ResourcesVOSerializer, and a hero reward
 * id and count. Reading null yields null, and writing null yields an object with no keys added.
 */
using Zendenor;

namespace BriroTia
{
	public class DailyRewardVOSerializer : BaseDataSerializer<DailyRewardVO>
	{
		public DailyRewardVOSerializer()
		{
		}

		public override DailyRewardVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// The int fields default to 0 and IsAvailable defaults to false when the key is
				// absent or null. A missing entry therefore reads as unavailable.
				int Id = data.ContainsKey("Id") && data.GetInt("Id") != null ? (int) data.GetInt("Id") : 0;
				int LeagueId = data.ContainsKey("LeagueId") && data.GetInt("LeagueId") != null ? (int) data.GetInt("LeagueId") : 0;
				int SortOrder = data.ContainsKey("SortOrder") && data.GetInt("SortOrder") != null ? (int) data.GetInt("SortOrder") : 0;
				bool IsAvailable = data.ContainsKey("IsAvailable") && data.GetBoolean("IsAvailable") != null ? (bool) data.GetBoolean("IsAvailable") : false;
				// Reward is read as a nested object through ResourcesVOSerializer, which returns
				// null for null input.
				ResourcesVO Reward = new ResourcesVOSerializer().FromIDataObject(data.GetDataObject("Reward"));
				int HeroRewardId = data.ContainsKey("HeroRewardId") && data.GetInt("HeroRewardId") != null ? (int) data.GetInt("HeroRewardId") : 0;
				int HeroRewardCount = data.ContainsKey("HeroRewardCount") && data.GetInt("HeroRewardCount") != null ? (int) data.GetInt("HeroRewardCount") : 0;
				// The arguments follow the DailyRewardVO constructor order. Id, LeagueId,
				// SortOrder, HeroRewardId and HeroRewardCount are all ints, so a swap would still
				// compile.
				return new DailyRewardVO(Id, LeagueId, SortOrder, IsAvailable, Reward, HeroRewardId, HeroRewardCount);
			}
			return null;
		}

		public override IDataObject ToIDataObject(DailyRewardVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddInt("Id", data.Id);
				dataObject.AddInt("LeagueId", data.LeagueId);
				dataObject.AddInt("SortOrder", data.SortOrder);
				dataObject.AddBoolean("IsAvailable", data.IsAvailable);
				// Reward is written as a nested object under the same key it is read from.
				dataObject.AddDataObject("Reward", new ResourcesVOSerializer().ToIDataObject(data.Reward));
				dataObject.AddInt("HeroRewardId", data.HeroRewardId);
				dataObject.AddInt("HeroRewardCount", data.HeroRewardCount);
			}
			return dataObject;
		}
	}
}
