/*
 * Maps a crate definition between CrateVO and IDataObject. The data covers scalar ints and
 * booleans, a nested Cost handled by ResourcesVOSerializer, a Name string and several int lists.
 * FromIDataObject pulls each field by key and passes all seventeen to the CrateVO constructor in a
 * fixed order, and ToIDataObject writes the same keys back. A null input reads as null, and a null
 * value writes as an object with no keys added.
 */
using System.Collections.Generic;
using Zendenor;

namespace BriroTia
{
	public class CrateVOSerializer : BaseDataSerializer<CrateVO>
	{
		public CrateVOSerializer()
		{
		}

		public override CrateVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// Scalar fields fall back to 0 or false when the key is missing or its value is
				// null. After reading, an absent field therefore cannot be told apart from an
				// explicit zero or false.
				int Id = data.ContainsKey("Id") && data.GetInt("Id") != null ? (int) data.GetInt("Id") : 0;
				// Cost is read as a nested object, and ResourcesVOSerializer returns null when
				// handed null.
				ResourcesVO Cost = new ResourcesVOSerializer().FromIDataObject(data.GetDataObject("Cost"));
				bool IsPurchasable = data.ContainsKey("IsPurchasable") && data.GetBoolean("IsPurchasable") != null ? (bool) data.GetBoolean("IsPurchasable") : false;
				// Strings and int lists are kept exactly as GetString and GetIntList return them,
				// with no default applied here, unlike the scalars.
				string Name = data.GetString("Name");
				List<int> Rewards = data.GetIntList("Rewards");
				int SortOrder = data.ContainsKey("SortOrder") && data.GetInt("SortOrder") != null ? (int) data.GetInt("SortOrder") : 0;
				int TotalTokens = data.ContainsKey("TotalTokens") && data.GetInt("TotalTokens") != null ? (int) data.GetInt("TotalTokens") : 0;
				List<int> SC1Reward = data.GetIntList("SC1Reward");
				List<int> SC2Reward = data.GetIntList("SC2Reward");
				List<int> HCReward = data.GetIntList("HCReward");
				List<int> Rarities = data.GetIntList("Rarities");
				int PrefabAssetId = data.ContainsKey("PrefabAssetId") && data.GetInt("PrefabAssetId") != null ? (int) data.GetInt("PrefabAssetId") : 0;
				int IconId = data.ContainsKey("IconId") && data.GetInt("IconId") != null ? (int) data.GetInt("IconId") : 0;
				List<int> ForcedHeroes = data.GetIntList("ForcedHeroes");
				int OpenTime = data.ContainsKey("OpenTime") && data.GetInt("OpenTime") != null ? (int) data.GetInt("OpenTime") : 0;
				// Type is read as an int and cast to CrateType. A missing key yields the enum
				// value 0, and the cast accepts ints that match no named member.
				CrateType Type = (CrateType) (data.ContainsKey("Type") && data.GetInt("Type") != null ? (int) data.GetInt("Type") : 0);
				int LeagueId = data.ContainsKey("LeagueId") && data.GetInt("LeagueId") != null ? (int) data.GetInt("LeagueId") : 0;
				// The argument order must match the CrateVO constructor. Many parameters share the
				// type int or List<int>, so a swapped pair would still compile.
				return new CrateVO(Id, Cost, IsPurchasable, Name, Rewards, SortOrder, TotalTokens, SC1Reward, SC2Reward, HCReward, Rarities, PrefabAssetId, IconId, ForcedHeroes, OpenTime, Type, LeagueId);
			}
			return null;
		}

		public override IDataObject ToIDataObject(CrateVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddInt("Id", data.Id);
				// Cost is written as a nested object built by ResourcesVOSerializer, mirroring how
				// it is read.
				dataObject.AddDataObject("Cost", new ResourcesVOSerializer().ToIDataObject(data.Cost));
				dataObject.AddBoolean("IsPurchasable", data.IsPurchasable);
				dataObject.AddString("Name", data.Name);
				dataObject.AddIntList("Rewards", data.Rewards);
				dataObject.AddInt("SortOrder", data.SortOrder);
				dataObject.AddInt("TotalTokens", data.TotalTokens);
				dataObject.AddIntList("SC1Reward", data.SC1Reward);
				dataObject.AddIntList("SC2Reward", data.SC2Reward);
				dataObject.AddIntList("HCReward", data.HCReward);
				dataObject.AddIntList("Rarities", data.Rarities);
				dataObject.AddInt("PrefabAssetId", data.PrefabAssetId);
				dataObject.AddInt("IconId", data.IconId);
				dataObject.AddIntList("ForcedHeroes", data.ForcedHeroes);
				dataObject.AddInt("OpenTime", data.OpenTime);
				dataObject.AddInt("Type", (int) data.Type);
				dataObject.AddInt("LeagueId", data.LeagueId);
			}
			return dataObject;
		}
	}
}
