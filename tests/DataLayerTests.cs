/*
 * Checks the path that server data takes into value objects. FromJson rebuilds from JSON the shape
 * the GameSparks SDK hands over, and ReplyData takes the scriptData.Data object of such a reply
 * and turns it into an IDataObject through GSDataSerializer. The per-type serializers then read
 * that IDataObject into VOs. The tests cover a full LoadGameData reply read from a file, keys that
 * are absent, numbers read across long, double, int and float, and a VO written to JSON and read
 * back the same way.
 */
using System.Collections.Generic;
using System.IO;
using GameSparks.Core;
using Newtonsoft.Json.Linq;
using Xunit;
using Zendenor;

namespace BriroTia.Tests
{
	public class DataLayerTests
	{
		// A reply as the GameSparks SDK hands it over: objects as GSData, arrays as lists, numbers as long or double.
		static object FromJson(JToken token)
		{
			// Objects become GSData and arrays become List<object>, both filled by recursing into
			// each child. Every other token is a JValue, whose Value Newtonsoft gives as long for
			// whole numbers and double for reals, so 7 arrives as long and 2.75 as double.
			switch (token)
			{
				case JObject o:
					GSData data = new GSData();
					foreach (JProperty p in o.Properties()) data[p.Name] = FromJson(p.Value);
					return data;
				case JArray a:
					List<object> list = new List<object>();
					foreach (JToken item in a) list.Add(FromJson(item));
					return list;
				default:
					return ((JValue)token).Value;
			}
		}

		/// <summary>
		/// Only the scriptData.Data object of a reply reaches the serializers, which is why every
		/// inline reply below wraps its data as {"scriptData":{"Data":...}}.
		/// </summary>
		static IDataObject ReplyData(string json) =>
			new GSDataSerializer().ToIDataObject(((GSData)FromJson(JToken.Parse(json))).GetGSData("scriptData").GetGSData("Data"));

		[Fact]
		public void LoadGameDataReplyIsReadIntoItsValueObjects()
		{
			// The path is relative, so it resolves against the current directory, and
			// data/LoadGameData.json must sit beside the test run.
			IDataObject data = ReplyData(File.ReadAllText(Path.Combine("data", "LoadGameData.json")));
			LoadGameDataServiceResponseVO reply = new LoadGameDataServiceResponseVOSerializer().FromIDataObject(data);

			BuildingVO building = Assert.Single(reply.Buildings);
			// Comparing value tuples checks several fields in one assert, element by element.
			Assert.Equal((12, 3, 1500, 2), (building.Id, building.BuildingTemplateId, building.Health, building.Level));
			Assert.Equal(new List<int> { 13 }, building.UpgradeTo);
			Assert.Equal(250, building.Cost.Get(ResourceType.Soft1));
			Assert.Equal(5, building.Cost.Get(ResourceType.Premium));
			Assert.Equal(new List<float> { 4f, 6.5f }, building.AttackRange);
			Assert.Equal((1.25f, 40f, 0f), (building.AttackRate, building.AttackValue, building.AttackDelay));
			Assert.Null(building.DetectionRange);

			Assert.Equal(30, reply.GameConfigs.BattleScoutTime);
			Assert.Equal(2.5f, reply.GameConfigs.SlowRequestTreshold);
			Assert.Equal(new List<int> { 3600, 600 }, reply.GameConfigs.CycleWarningTimers);

			CrateVO crate = Assert.Single(reply.Crates);
			Assert.Equal((7, "CRATE_CROWN", CrateType.PVE, 10800), (crate.Id, crate.Name, crate.Type, crate.OpenTime));
			Assert.Equal(new List<int> { 2, 4 }, crate.Rewards);
			Assert.Equal(60, crate.Cost.Get(ResourceType.Premium));

			FeatureVO feature = Assert.Single(reply.Features);
			Assert.Equal((Features.Operations, 5, true), (feature.Feature, feature.MinValue, feature.IsAvailable));

			Assert.Empty(reply.Heroes);
			Assert.Null(reply.ShopData);
		}

		[Fact]
		public void MissingKeysReadAsNothing()
		{
			IDataObject data = new DataObject();
			Assert.False(data.ContainsKey("Id"));
			// An absent key gives null from every typed getter rather than 0, false or an empty
			// list.
			Assert.Null(data.GetInt("Id"));
			Assert.Null(data.GetFloat("Id"));
			Assert.Null(data.GetBoolean("Id"));
			Assert.Null(data.GetString("Id"));
			Assert.Null(data.GetDataObject("Id"));
			Assert.Null(data.GetIntList("Id"));
			Assert.Null(data.GetDataObjectList("Id"));
			// A null input gives a null VO, while an empty object gives a VO whose fields keep
			// their defaults, so Id is 0.
			Assert.Null(new CrateVOSerializer().FromIDataObject(null));
			Assert.Equal(0, new CrateVOSerializer().FromIDataObject(data).Id);
		}

		[Fact]
		public void NumbersConvertBetweenLongDoubleIntAndFloat()
		{
			// 3000000000 is beyond the int range and arrives as a long, so it is read only as a
			// float here. The string "7" is not parsed by GetInt, which gives null.
			IDataObject data = ReplyData("{\"scriptData\":{\"Data\":{\"L\":7,\"D\":2.75,\"Big\":3000000000,\"S\":\"7\",\"List\":[1,2.5,-3]}}}");
			Assert.Equal((7, 7f), (data.GetInt("L"), data.GetFloat("L")));
			// The fraction is dropped when a real is read as an int: 2.75 gives 2.
			Assert.Equal((2, 2.75f), (data.GetInt("D"), data.GetFloat("D")));
			Assert.Equal(3e9f, data.GetFloat("Big"));
			Assert.Null(data.GetInt("S"));
			// The same list reads both ways: 2.5 becomes 2 as an int and stays 2.5 as a float, and
			// -3 keeps its sign.
			Assert.Equal(new List<int> { 1, 2, -3 }, data.GetIntList("List"));
			Assert.Equal(new List<float> { 1f, 2.5f, -3f }, data.GetFloatList("List"));

			data.AddInt("I", 4);
			data.AddFloat("F", 1.5f);
			// Values written through AddInt and AddFloat cross types the same way: the int 4 reads
			// as 4f, and the float 1.5 reads as the int 1.
			Assert.Equal((4f, 1, 1.5f), (data.GetFloat("I"), data.GetInt("F"), data.GetFloat("F")));
		}

		[Fact]
		public void NestedObjectsAndListsSurviveTheTripToTheServerAndBack()
		{
			CrateVO crate = new CrateVO(7, new ResourcesVO(new List<int> { 1, 2, 3, 4 }), true, "C", new List<int> { 5 }, 0, 0, null, null, null, null, 0, 0, null, 0, CrateType.PVO, 0);
			CrateOpeningVO opening = new CrateOpeningVO(new List<CrateRewardVO> { new CrateRewardVO(9, 3, 0), new CrateRewardVO(8, 1, 0) }, crate);

			// The VO goes out through the same path a request takes, ToIDataObject then
			// GSRequestData to JSON, and comes back in through ReplyData like a server reply. Both
			// directions of each serializer are exercised.
			string json = new GSRequestData(new CrateOpeningVOSerializer().ToIDataObject(opening).Data).JSON;
			CrateOpeningVO read = new CrateOpeningVOSerializer().FromIDataObject(ReplyData("{\"scriptData\":{\"Data\":" + json + "}}"));

			// ConvertAll keeps the list's order, so the two rewards must come back as (9, 3) then
			// (8, 1).
			Assert.Equal(new[] { (9, 3), (8, 1) }, read.Rewards.ConvertAll(r => (r.Value, r.Amount)));
			Assert.Equal((7, CrateType.PVO), (read.Crate.Id, read.Crate.Type));
			Assert.Equal(new List<int> { 1, 2, 3, 4 }, read.Crate.Cost.Resources);
			Assert.Equal(new List<int> { 5 }, read.Crate.Rewards);
			// A field written as null comes back as null, not as an empty object.
			Assert.Null(read.Crate.SC1Reward);
		}
	}
}
