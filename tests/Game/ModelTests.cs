/*
 * Checks how the models react to what the server sends: messages pushed inside a SyncData reply,
 * service replies, and the start's GetUserData. Push writes the messages as the SyncData reply and
 * fires the sync command, then either steps 0.3 s or waits up to 5 s for a condition, failing the
 * test if it never holds. Some tests call Game.Start alone to change user data or environment
 * replies before the Game scene opens. Data reads fixtures from data/models.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace BriroTia.Tests
{
	// The models as the game's handlers fill them: server messages, service replies and the start's data.
	public class ModelTests
	{
		static string Data(string name) => File.ReadAllText(Path.Combine("data", "models", name));

		static string Ok(string data) => "{\"scriptData\":{\"Success\":true,\"Data\":" + data + "}}";

		// The server's messages as they come inside a service reply (SyncData), handled by ServerMessageManager.
		static void Push(string messages, Func<bool> handled = null)
		{
			Game.Reply("SyncData", Ok("{\"Messages\":" + messages + "}"));
			Game.Resolve<SyncDataServiceCommand>().Fire(new SyncDataRequestVO());
			// With no condition there is nothing to wait for, so about 9 frames run (0.3 × 30).
			if (handled == null) Game.RunUntil(() => false, 0.3f);
			else Assert.True(Game.RunUntil(handled, 5f), "the messages were not handled");
		}

		/// <summary>
		/// Read on every use, so it reflects any time a push has set.
		/// </summary>
		static int Utc => Game.Resolve<ServerModel>().UTCTime.Value;

		[Fact]
		public void ExperienceMessagesRaiseALevelUpOnlyWhenTheLevelGoesUp()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			int levelUps = 0;
			var levelUp = Game.Resolve<ModelSignal.PlayerLevelUpsignal>();
			levelUp += () => levelUps++;
			// Start values: level 3 with 40 of 100 XP.
			Assert.Equal((3, 40, 100), (player.Level.Value, player.XP, player.ExperienceNeededForNextLevel));

			// XP from 40 to 70 at the same level: XPGain becomes the difference, 30, and no
			// level-up is pending.
			Push("[{\"Type\":5,\"Data\":{\"LevelInfos\":{\"XP\":70,\"Level\":3,\"ExperienceNeededForNextLevel\":100}}}]", () => player.XP == 70);
			Assert.False(player.IsLevelUpPending);
			Assert.Equal(30, player.XPGain.Value);

			// A level-4 message with a reward stores the level-up as pending, with the new
			// threshold and the reward, but does not fire the signal yet.
			Push("[{\"Type\":5,\"Data\":{\"LevelInfos\":{\"XP\":5,\"Level\":4,\"ExperienceNeededForNextLevel\":160,\"Reward\":{\"Resources\":[15,0,800,150]}}}}]", () => player.Level.Value == 4);
			Assert.True(player.IsLevelUpPending);
			Assert.Equal(160, player.ExperienceNeededForNextLevel);
			Assert.Equal(new[] { 15, 0, 800, 150 }, player.LevelUpReward.Resources);
			Assert.Equal(0, levelUps);

			player.ConsumeLevelUp(); // what the level-up screens call when the player closes them
			// Consuming fires the signal once and clears the pending flag.
			Assert.Equal(1, levelUps);
			Assert.False(player.IsLevelUpPending);
		}

		[Fact]
		public void ResourcesMessagesAreClampedToTheNewMaximumAndReportTheDifference()
		{
			Game.StartToGameScene();
			var resources = Game.Resolve<ResourcesModel<ResourcesVO>>();
			var updates = new List<(int[] diff, ResourcesReason reason, int id, bool firstHC)>();
			var updated = Game.Resolve<ModelSignal.ResourcesModelResourcesUpdatedSignal>();
			updated += (diff, reason, id, firstHC) => updates.Add((diff.Resources.ToArray(), reason, id, firstHC));
			// Start amounts, in the order the diff arrays use.
			Assert.Equal(new[] { 85, 0, 1500, 320 }, resources.Resources.Value.Resources);

			// One message sets new amounts and new maxima at once and yields two updates, checked
			// in order below.
			Push("[{\"Type\":1,\"Data\":{\"ResourcesVO\":{\"Resources\":[90,3,26000,-40]},\"Id\":7,\"MaxResourcesVO\":{\"Resources\":[100000,1000,25000,6000]},\"FirstHCSpent\":true}}]", () => updates.Count == 2);
			// Clamped to the new maxima: 26000 becomes 25000, and -40 becomes 0.
			Assert.Equal(new[] { 90, 3, 25000, 0 }, resources.Resources.Value.Resources);
			Assert.Equal(new[] { 100000, 1000, 25000, 6000 }, resources.MaxResources.Resources);
			// The first update has an all-zero diff, no reason, id -1 and no first-HC flag.
			Assert.Equal(new[] { 0, 0, 0, 0 }, updates[0].diff);
			Assert.Equal((ResourcesReason.None, -1, false), (updates[0].reason, updates[0].id, updates[0].firstHC));
			// The diff is new minus old after clamping: 90-85=5, 3-0=3, 25000-1500=23500,
			// 0-320=-320.
			Assert.Equal(new[] { 5, 3, 23500, -320 }, updates[1].diff);
			Assert.Equal((7, true), (updates[1].id, updates[1].firstHC));

			// Soft1 sits at 25000, its maximum.
			Assert.True(resources.IsResourcesMaxed(ResourceType.Soft1));
			Assert.False(resources.IsResourcesMaxed(new ResourcesVO(new List<int> { 5, 0, 0, 10 })));
			// {5,0,0,10} names no full type, while {0,0,1,10} names Soft1, which is full.
			Assert.True(resources.IsResourcesMaxed(new ResourcesVO(new List<int> { 0, 0, 1, 10 })));
			// Exactly the current amounts are enough; one of the fourth type, now at 0, is not.
			Assert.True(resources.HasEnoughResources(new ResourcesVO(new List<int> { 90, 3, 25000, 0 })));
			Assert.False(resources.HasEnoughResources(new ResourcesVO(new List<int> { 0, 0, 0, 1 })));
			// 6001 of the fourth type exceeds its maximum of 6000.
			Assert.True(resources.IsOverMaxResources(new ResourcesVO(new List<int> { 0, 0, 0, 6001 })));
		}

		[Fact]
		public void CrateSlotsOpenOneAtATimeUntilTheServerTimePassesAndABattleCrateNeedsAnEmptySlot()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			int now = Utc, end = player.GetRewardAtIndex(1).EndOpeningTime;
			Assert.Equal(new[] { 0, 1, 2, 3 }, player.RewardsInbox.Select(r => r.SlotIndex));
			// Slot 1 is opening, so for slot 0 another reward counts as opening, but not for slot
			// 1 itself.
			Assert.True(player.IsAnotherRewardOpening(0, now));
			Assert.False(player.IsAnotherRewardOpening(1, now));
			Assert.Same(player.GetRewardAtIndex(1), player.GetUnlockingCrate(now));
			// With free slots at the start, a battle crate can be earned and the flag is true.
			Assert.True(player.CanPlayerEarnBattleCrate() && player.NoCrateRewardFullPopupShown);

			// The pushed time equals slot 1's end, and the wait needs Utc to go past it, so the
			// model's clock advances after the push; no crate is unlocking after that.
			Push("[{\"Type\":14,\"Data\":{\"UTCTime\":" + end + "}}]", () => Utc > end);
			Assert.Null(player.GetUnlockingCrate(Utc));
			Assert.False(player.IsAnotherRewardOpening(0, Utc));

			// Restarts with user data in which slots 2 and 3 also hold the crate from crate4.json;
			// the Replace texts must match the base file exactly, or the slots stay empty and the
			// count check fails.
			Game.Start();
			Game.Reply("GetUserData", File.ReadAllText(Path.Combine("server", "GetUserData.json"))
				.Replace("{\"_id\":\"reward-2\",\"SlotIndex\":2}", "{\"_id\":\"reward-2\",\"SlotIndex\":2,\"RewardData\":" + Data("crate4.json") + "}")
				.Replace("{\"_id\":\"reward-3\",\"SlotIndex\":3}", "{\"_id\":\"reward-3\",\"SlotIndex\":3,\"RewardData\":" + Data("crate4.json") + "}"));
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Game"));
			player = Game.Resolve<PlayerModel>();
			Assert.Equal(4, player.RewardsInbox.Count(r => r.RewardData != null));
			// With all four slots full, no battle crate can be earned and the flag is false.
			Assert.False(player.CanPlayerEarnBattleCrate() || player.NoCrateRewardFullPopupShown);
		}

		[Fact]
		public void MothershipStructuresUpgradeUntilTheServerTimePassesAndTheCoreWaitsForThePlayerLevel()
		{
			Game.StartToGameScene();
			var mothership = Game.Resolve<MothershipModel>();
			int changes = 0;
			var changed = Game.Resolve<ModelSignal.MothershipChangedSignal>();
			changed += () => changes++;
			var forge = mothership.Get(3);
			// Structure 3 starts idle at level 0.
			Assert.Equal((0, MothershipStructureStatus.Idle, 3), (forge.Level, forge.Status, forge.StructureTemplate.Id));
			Assert.Null(mothership.GetUpgradingStructure());

			int end = Utc + 3600;
			// END in the fixture becomes an end time one hour (3600 s) after the current server
			// time.
			Game.Reply("UpgradeMothershipStructure", Ok("{\"Mothership\":" + Data("mothership.json").Replace("END", end.ToString()) + "}"));
			Game.Resolve<UpgradeMothershipStructureCommand>().Fire(new UpgradeMothershipStructureRequestVO(12, false));
			// Uses RunUntil's default 30 s limit; one MothershipChangedSignal shows the reply was
			// applied.
			Assert.True(Game.RunUntil(() => changes == 1));
			var upgrading = mothership.GetUpgradingStructure();
			Assert.Equal((12, 1, end), (upgrading.TemplateId, upgrading.Level, upgrading.EndUpgradeTime));
			Assert.Equal((0, 6), (mothership.Get(3).Level, mothership.Mothership.Structures.Count)); // the structure the reply leaves out is back at level 0
			Assert.Equal(3, mothership.GetTownHallLevel());

			Push("[{\"Type\":14,\"Data\":{\"UTCTime\":" + end + "}}]", () => Utc > end);
			// After the end time passes, structure 12 still reads Upgrading but is no longer
			// returned as the upgrading structure.
			Assert.Equal(MothershipStructureStatus.Upgrading, mothership.Get(12).Status);
			Assert.Null(mothership.GetUpgradingStructure());

			// core level 3 asks for player level 5 before its next upgrade
			Assert.False(mothership.IsUpgradable(1003, 10));
			Assert.True(mothership.IsUpgradable(1201, 12) && mothership.IsUpgradable(-1, 3));
			var player = Game.Resolve<PlayerModel>();
			// Raising the player to level 5 lifts that requirement for the same call.
			Push("[{\"Type\":5,\"Data\":{\"LevelInfos\":{\"XP\":0,\"Level\":5,\"ExperienceNeededForNextLevel\":200}}}]", () => player.Level.Value == 5);
			Assert.True(mothership.IsUpgradable(1003, 10));
		}

		[Fact]
		public void QuestProgressMessagesUpdateTheSlotsInPlaceAndClaimedQuestsRefreshAfterTheirCooldown()
		{
			Game.Start();
			var shown = new List<(string name, float from, int to)>();
			var progress = Game.Resolve<UISignal.DisplayQuestProgressSignal>();
			progress += (quest, from) => shown.Add((quest.Name, from, quest.ProgressValue)); // before the Game scene's own listeners
			// Game.Start does not wait for the scene, which is what let the listener above attach
			// first.
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Game"));
			UnityHost.Run(1f);
			var quests = Game.Resolve<QuestModel>();
			var before = quests.GetQuests();
			// Three quest slots, and one quest already claimable.
			Assert.Equal(new[] { 0, 1, 2 }, before.Select(q => q.SlotIndex));
			Assert.True(quests.IsQuestToClaim.Value);

			// A cooldown two seconds ahead, written into the fixture in place of COOLDOWN.
			int cooldown = Utc + 2;
			Push(Data("quests.json").Replace("COOLDOWN", cooldown.ToString()), () => before[1].Status == QuestStatus.Claimed);
			Assert.False(quests.IsQuestToClaim.Value);
			// Claiming a quest shows no progress message.
			Assert.Empty(shown);
			Push("[{\"Type\":8,\"Data\":{\"Quests\":[{\"ProgressValue\":2,\"TargetValue\":3,\"Name\":\"RC_QUEST_001_NAME\",\"StartTime\":1796857200}]}}]", () => before[0].ProgressValue == 2);
			// A progress change from 1 to 2 on the first slot's quest records the old value as a
			// float and the new value.
			Assert.Equal(new[] { ("RC_QUEST_001_NAME", 1f, 2) }, shown);
			var after = quests.GetQuests();
			// GetQuests now orders slots 2, 0, 1, and the quest in before[0] is the same object at
			// index 1, updated in place.
			Assert.Equal(new[] { 2, 0, 1 }, after.Select(q => q.SlotIndex));
			Assert.Same(before[0], after[1]);
			Assert.Equal(QuestStatus.Claimed, after[2].Status);

			int refreshes = 0;
			var getUserQuests = Game.Resolve<GetUserQuestsServiceCommand>();
			getUserQuests += request => refreshes++;
			// Once the two-second cooldown passes, the claimed quest asks for a refresh within 10
			// s.
			Assert.True(Game.RunUntil(() => refreshes > 0, 10f), "the claimed quest was not refreshed");
			Game.RunUntil(() => false, 3f);
			Assert.Equal(1, refreshes); // asked once while the server has not answered yet
			// The refresh reply targets slot 1, which is after[2], and turns it into quest 004, in
			// progress, with the cooldown as its start time.
			Game.Reply("GetUserQuests", Ok("{\"Messages\":[{\"Type\":8,\"Data\":{\"Quests\":[{\"ProgressValue\":1,\"TargetValue\":4,\"Name\":\"RC_QUEST_004_NAME\",\"SlotIndex\":1,\"StartTime\":" + cooldown + "}]}}]}"));
			Assert.True(Game.RunUntil(() => after[2].Name == "RC_QUEST_004_NAME"));
			Assert.Equal((QuestStatus.InProgress, 1, cooldown, false), (after[2].Status, after[2].ProgressValue, after[2].StartTime, after[2].IsRefreshing));
			// The refreshed quest raises no further progress display.
			Assert.Single(shown);
		}

		[Fact]
		public void ALoadedLanguageTurnsKeysIntoTextWithTheirArguments()
		{
			Game.Start();
			Game.Reply("LoadLanguage", Data("language.json"));
			// User data with an empty UserName, so the language's default name gets applied.
			Game.Reply("GetUserData", File.ReadAllText(Path.Combine("server", "GetUserData.json")).Replace("\"UserName\":\"Commander\"", "\"UserName\":\"\""));
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Game"));
			UnityHost.Run(1f);
			Assert.Equal("Commandant", Game.Resolve<PlayerModel>().UserName.Value); // a player with no name yet gets the language's default

			var messages = new List<(string text, MessageType type)>();
			var display = Game.Resolve<UISignal.DisplayMessageSignal>();
			display += (text, type) => messages.Add((text, type));
			// A known key with Value 90061 and inner Type 1, then an unknown key with Value -1 and
			// no inner Type.
			Push("[{\"Type\":3,\"Data\":{\"Message\":\"RC_GENERAL_PANEL_067\",\"Value\":90061,\"Type\":1}},{\"Type\":3,\"Data\":{\"Message\":\"RC_NOT_THERE\",\"Value\":-1}}]", () => messages.Count == 2);
			// 90061 seconds formats as 1d 1h 1m 1s (86400+3600+60+1); inner Type 1 gives Negative,
			// and the message without one comes out Positive.
			Assert.Equal(("La saison se termine dans 1d 1h 1m 1s !", MessageType.Negative), messages[0]);
			// A key missing from the language is shown wrapped in # signs.
			Assert.Equal(("#RC_NOT_THERE#", MessageType.Positive), messages[1]);
		}

		[Fact]
		public void AManifestsBundlesAreDownloadedOnThePlayersConsentThenReported()
		{
			Game.Start();
			string folder = Path.Combine(AppContext.BaseDirectory, "data", "models", "bundles");
			// BASEURL becomes the file URI of the local bundles folder; the trailing slash makes
			// relative bundle paths resolve inside it.
			Game.Reply("GetServerEnvironment", Data("environment.json").Replace("BASEURL", new Uri(folder + "/").AbsoluteUri));
			int ready = 0;
			Assert.True(Game.RunUntil(() => UnityEngine.Object.FindObjectOfType<DownloadSmallContent>()?.isActiveAndEnabled == true), "no download prompt");
			var bundles = (RagnaAssetBundleManager)Game.Resolve<IAssetBundleManager>();
			var readySignal = Game.Resolve<AssetBundleSignal.AssetBundleReadySignal>();
			readySignal += () => ready++;
			// Two files, 1572864 bytes (1.5 × 1048576) in all, waiting to download.
			Assert.Equal((2, 1572864UL), (bundles.TotalFileToDownload, bundles.TotalBytesToDownload));
			Game.RunUntil(() => false, 1f);
			Assert.Equal("Loading", SceneManager.GetActiveScene().name);
			// Without the player's consent a second passes with the scene still Loading and no
			// bundle reported ready.
			Assert.Equal(0, ready);

			UnityEngine.Object.FindObjectOfType<DownloadSmallContent>().OnContinueClick();
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Game"));
			// One ready signal once both files are downloaded.
			Assert.Equal((1, 2), (ready, bundles.DowloadedFiles));
			// Hero_1 now loads from the maps bundle.
			Assert.NotNull(bundles.LoadAssetFromBundle<GameObject>("Hero_1", "maps"));
		}
	}
}
