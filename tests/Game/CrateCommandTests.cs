/*
 * Holds the shared reply helper and the crate tests. Commands.Reply turns one entry of a
 * data/commands JSON file into a success reply, and the other command tests use it too. The
 * remaining helpers read what the player sees: the open-crate screen's name label, whether a
 * component's object is shown, and whether the popup manager blocks the screen. CrateCommandTests
 * fire each crate command and wait on the opened crate or the player model. RefusedCommandTests
 * fires many commands against one error reply and expects the same message and a freed screen
 * every time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace BriroTia.Tests
{
	// Replies of the service commands (tests/data/commands/<area>.json) and what the player then sees.
	static class Commands
	{
		/// <summary>
		/// entry picks the key in the area's file and defaults to the service name, so one service
		/// can be answered with other recorded data, as OpenReward is with OpenRewardStart. The
		/// path is relative to the current directory; a key missing from the file gives null, and
		/// the next line then throws.
		/// </summary>
		public static void Reply(string area, string service, string entry = null)
		{
			var data = JsonNode.Parse(File.ReadAllText(Path.Combine("data", "commands", area + ".json")))[entry ?? service];
			Game.Reply(service, "{\"scriptData\":{\"Success\":true,\"Data\":" + data.ToJsonString() + "}}");
		}

		// The name on the open-crate screen, once it shows.
		public static string OpenedCrate()
		{
			// Returns null while the screen is absent or inactive, which the tests poll. The true
			// flag also searches inactive children, and First throws if no label named
			// crateNameLabel exists.
			var content = Object.FindObjectOfType<OpenCrateFullscreenContent>();
			return content != null && content.gameObject.activeInHierarchy
				? content.GetComponentsInChildren<RagnaUIText>(true).First(t => t.name == "crateNameLabel").text : null;
		}

		/// <summary>
		/// True only while an object with a T component is found and active in the hierarchy.
		/// </summary>
		public static bool Shows<T>() where T : Component
		{
			var content = Object.FindObjectOfType<T>();
			return content != null && content.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// The tests expect this to be false after every handled reply, so a finished request
		/// leaves the screen usable.
		/// </summary>
		public static bool Blocked => Game.Resolve<PopupManager>().IsScreenBlocked();
	}

	public class CrateCommandTests
	{
		[Fact]
		public void OpenRewardEmptiesTheSlotAndShowsTheOpenedCrate()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			Commands.Reply("crates", "OpenReward");

			// Slot 1 holds a crate at the start; its RewardData goes with the request, and the
			// slot is expected to be empty afterwards.
			Game.Resolve<OpenRewardCommand>().Fire(new OpenRewardServiceRequestVO(1, player.GetRewardAtIndex(1).RewardData));

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			Assert.Contains("Quest crate", Commands.OpenedCrate());
			// The reward items and their counts come from the OpenReward entry of crates.json.
			Assert.Equal(new[] { "x120", "x2" }, Object.FindObjectsOfType<RewardItem>().Select(r => r.GetComponentInChildren<RagnaUIText>().text));
			Assert.Null(player.GetRewardAtIndex(1).RewardData);
			Assert.True(player.NoCrateRewardFullPopupShown);
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void OpenRewardThatStartsTheOpeningKeepsTheCrateInItsSlot()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			// The OpenRewardStart entry answers OpenReward with a crate that starts opening, so
			// slot 0 keeps its crate and only its end time changes.
			Commands.Reply("crates", "OpenReward", "OpenRewardStart");

			Game.Resolve<OpenRewardCommand>().Fire(new OpenRewardServiceRequestVO(0, player.GetRewardAtIndex(0).RewardData));

			// Waits for the end time to move off its start value; the new one lies 14400 seconds
			// later.
			Assert.True(Game.RunUntil(() => player.GetRewardAtIndex(0).EndOpeningTime != 1796857200, 5));
			Assert.Equal(1796871600, player.GetRewardAtIndex(0).EndOpeningTime);
			Assert.Equal(4, player.GetRewardAtIndex(0).RewardData.Id);
			// A crate that only starts opening brings up no open-crate screen.
			Assert.Null(Commands.OpenedCrate());
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void PurchaseCrateShowsThePurchasedCrate()
		{
			Game.StartToGameScene();
			Commands.Reply("crates", "PurchaseCrate");

			Game.Resolve<PurchaseCrateCommand>().Fire(new PurchaseCrateServiceRequestVO(5));

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			Assert.Contains("Giant crate", Commands.OpenedCrate());
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void SpeedUpCrateOpeningEmptiesTheSlotAndShowsTheCrate()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			Commands.Reply("crates", "SpeedUpCrateOpening");

			// Speeding up slot 1 opens its crate at once, so the slot is emptied as it is by
			// OpenReward.
			Game.Resolve<SpeedUpCrateOpeningCommand>().Fire(new SpeedUpCrateOpeningRequestVO(1));

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			Assert.Contains("Quest crate", Commands.OpenedCrate());
			Assert.Null(player.GetRewardAtIndex(1).RewardData);
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void ClaimBonusCrateRestartsItsCooldownAndShowsTheCrate()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			Commands.Reply("crates", "ClaimBonusCrate");

			Game.Resolve<GetBonusCrateCommand>().Fire(new GetBonusCrateRequestVO());

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			Assert.Contains("Silver crate", Commands.OpenedCrate());
			// Expected to be the model's server time as read now plus 28800 seconds, so the check
			// relies on UTCTime still holding the value the cooldown was computed from.
			Assert.Equal(Game.Resolve<ServerModel>().UTCTime.Value + 28800, player.NextBonusCrateAvailableTime);
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void ClaimCrownChestShowsTheChest()
		{
			Game.StartToGameScene();
			Commands.Reply("crates", "ClaimCrownChest");

			Game.Resolve<ClaimCrownChestCommand>().Fire(new ClaimCrownChestServiceRequestVO(CrateType.Crown));

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			Assert.Contains("Gold crate", Commands.OpenedCrate());
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void ClaimDailyRewardSetsTheNextRewardTimeAndChecksThePopups()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			bool checkedPopups = false;
			var checkPopups = Game.Resolve<UISignal.CheckPopupToOpensignal>();
			// The listener only sets a flag; reaching it ends the wait, and the reward time is
			// checked after that.
			checkPopups += () => checkedPopups = true;
			Commands.Reply("crates", "ClaimDailyReward");

			Game.Resolve<ClaimDailyRewardCommand>().Fire(new ClaimDailyRewardRequestVO());

			Assert.True(Game.RunUntil(() => checkedPopups, 5));
			// A fixed value, unlike the bonus and ads times, which are checked relative to the
			// server time.
			Assert.Equal(1797019200, player.NextDailyRewardAvailableTime);
		}

		[Fact]
		public void ClaimEndSeasonRewardShowsTheSeasonCrate()
		{
			Game.StartToGameScene();
			Commands.Reply("crates", "ClaimEndSeasonReward");

			Game.Resolve<ClaimEndSeasonRewardCommand>().Fire(new ClaimEndSeasonRewardRequestVO());

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			Assert.Contains("Giant crate", Commands.OpenedCrate());
		}

		[Fact]
		public void GetAdsRewardRestartsTheAdsCooldownAndShowsTheCrate()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			Commands.Reply("crates", "GetAdsReward");

			Game.Resolve<GetAdsRewardCommand>().Fire(new GetAdsRewardRequestVO());

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			Assert.Contains("Iron crate", Commands.OpenedCrate());
			// Same rule as the bonus crate, with 14400 seconds, read through the reactive value's
			// Value.
			Assert.Equal(Game.Resolve<ServerModel>().UTCTime.Value + 14400, player.NextAdsCrateAvailability.Value);
			Assert.False(Commands.Blocked);
		}
	}

	public class RefusedCommandTests
	{
		/// <summary>
		/// Maps each service id to a firing of its command with fixed request values. The key must
		/// equal the service name, because the test also writes the error reply under that name.
		/// </summary>
		static readonly Dictionary<string, Action> fire = new Dictionary<string, Action>
		{
			["OpenReward"] = () => Game.Resolve<OpenRewardCommand>().Fire(new OpenRewardServiceRequestVO(1, null)),
			["PurchaseCrate"] = () => Game.Resolve<PurchaseCrateCommand>().Fire(new PurchaseCrateServiceRequestVO(5)),
			["SpeedUpCrateOpening"] = () => Game.Resolve<SpeedUpCrateOpeningCommand>().Fire(new SpeedUpCrateOpeningRequestVO(1)),
			["ClaimBonusCrate"] = () => Game.Resolve<GetBonusCrateCommand>().Fire(new GetBonusCrateRequestVO()),
			["ClaimCrownChest"] = () => Game.Resolve<ClaimCrownChestCommand>().Fire(new ClaimCrownChestServiceRequestVO(CrateType.Crown)),
			["GetAdsReward"] = () => Game.Resolve<GetAdsRewardCommand>().Fire(new GetAdsRewardRequestVO()),
			["LevelUpHero"] = () => Game.Resolve<LevelUpHeroCommand>().Fire(new LevelUpHeroServiceRequestVO(1, false)),
			["UpgradeMothershipStructure"] = () => Game.Resolve<UpgradeMothershipStructureCommand>().Fire(new UpgradeMothershipStructureRequestVO(10, false)),
			["ClaimMothershipUpgrade"] = () => Game.Resolve<ClaimMothershipStructureUpgradeCommand>().Fire(new ClaimMothershipUpgradeServiceRequestVO(10, false)),
			["ClaimQuestCrate"] = () => Game.Resolve<ClaimQuestCrateCommand>().Fire(new ClaimQuestCrateServiceRequestVO()),
			["ClaimQuestReward"] = () => Game.Resolve<ClaimQuestRewardCommand>().Fire(new ClaimQuestRewardServiceRequestVO(1)),
			["DiscardQuest"] = () => Game.Resolve<DiscardQuestCommand>().Fire(new DiscardQuestServiceRequestVO(0)),
			["AddBuilding"] = () => Game.Resolve<AddBuildingCommand>().Fire(new AddBuildingRequestVO(3, 201, 1, 4, false)),
		};

		[Theory]
		[InlineData("OpenReward")] [InlineData("PurchaseCrate")] [InlineData("SpeedUpCrateOpening")] [InlineData("ClaimBonusCrate")]
		[InlineData("ClaimCrownChest")] [InlineData("GetAdsReward")] [InlineData("LevelUpHero")] [InlineData("UpgradeMothershipStructure")]
		[InlineData("ClaimMothershipUpgrade")] [InlineData("ClaimQuestCrate")] [InlineData("ClaimQuestReward")] [InlineData("DiscardQuest")] [InlineData("AddBuilding")]
		public void ARefusedRequestShowsTheServerMessageAndFreesTheScreen(string service)
		{
			Game.StartToGameScene();
			string shown = null;
			var displayMessage = Game.Resolve<UISignal.DisplayMessageSignal>();
			displayMessage += (message, type) => shown = message;
			// One error reply written under the service's name; every listed service is expected
			// to show the same text for it.
			Game.Reply(service, "{\"error\":{\"GameException\":\"RC_NEGATIVE_ALERT_030\"}}");

			// An InlineData value with no key in fire throws KeyNotFoundException here.
			fire[service]();

			Assert.True(Game.RunUntil(() => shown != null, 5));
			Assert.Equal("Not available yet.", shown);
			// Requests such as LevelUpHero block the screen while they are out, so a refusal must
			// free it again.
			Assert.False(Commands.Blocked);
		}
	}
}
