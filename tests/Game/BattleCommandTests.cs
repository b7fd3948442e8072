/*
 * Runs the battle commands against canned server replies. Each test starts the game, queues the
 * reply for a request name with Game.Reply before firing the command, and subscribes a local to a
 * signal or command resolved from the container so it can catch the outcome. Game.RunUntil then
 * steps the game until a condition holds or a limit in seconds passes, returning whether the
 * condition held. Ok opens a successful reply up to its Data value, and each use closes the braces
 * it leaves open.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

namespace BriroTia.Tests
{
	public class BattleCommandTests
	{
		/// <summary>
		/// Ok leaves the outer object and scriptData open, so each reply built on it ends with two
		/// closing braces beyond those of its own Data object.
		/// </summary>
		const string Ok = "{\"scriptData\":{\"Success\":true,\"Data\":";

		// The Combat scene binds StartBattle and EndBattle: reached by the defense test, which asks the server for no battle.
		static void StartToCombatScene()
		{
			Game.StartToGameScene();
			Game.Resolve<LoadBattleSceneCommand>().Fire(true);
			// The condition is checked for up to 10 seconds, and the assert message names the step
			// that did not happen.
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Combat", 10f), "the Combat scene did not load");
		}

		[Fact]
		public void FindBattleFiresTheServersBattle()
		{
			Game.StartToGameScene();
			Game.Reply("FindBattle", Ok + "{\"BattleVO\":{\"DefenderName\":\"Raider\",\"DefenderTrophies\":240,\"EnvironmentId\":1,\"Duration\":120,\"Map\":{\"Slots\":[],\"Terrain\":[]}}}}}");
			BattleVO found = null;
			var signal = Game.Resolve<BattleSignal.FindBattleSignal>();
			// += needs a variable to assign to, so the resolved signal is held in a local first;
			// the operator adds the listener and returns the same signal.
			signal += vo => found = vo;

			Game.Resolve<FindBattleCommand>().Fire(new FindBattleRequestVO(-1, null, BattleMode.PVP));

			Assert.True(Game.RunUntil(() => found != null, 5f));
			Assert.Equal(("Raider", 240, 1, 120), (found.DefenderName, found.DefenderTrophies, found.EnvironmentId, found.Duration));
		}

		[Fact]
		public void FindBattleRefusedShowsTheReasonAndGoesBackToTheGameScene()
		{
			Game.StartToGameScene();
			// An error reply has no scriptData. The asserts pin that this error's message is shown
			// exactly once and that LoadSceneCommand is fired with "Game".
			Game.Reply("FindBattle", "{\"error\":{\"GameException\":\"RC_NEGATIVE_ALERT_053\"}}");
			var shown = new List<string>();
			var display = Game.Resolve<UISignal.DisplayMessageSignal>();
			display += (text, type) => shown.Add(text);
			string scene = null;
			var load = Game.Resolve<LoadSceneCommand>();
			load += name => scene = name;

			Game.Resolve<FindBattleCommand>().Fire(new FindBattleRequestVO(-1, null, BattleMode.PVP));

			Assert.True(Game.RunUntil(() => scene != null, 5f));
			Assert.Equal("Game", scene);
			Assert.Equal("No more opponents available.", shown.Single());
		}

		[Fact]
		public void StartBattleRepliesResourceChangesWaitForTheEndOfTheBattle()
		{
			StartToCombatScene();
			// The reply carries two messages: a Type 1 message setting resources to [85, 0, 1400,
			// 320], and a Type 15 message setting NewBattleReports to 2.
			Game.Reply("StartBattle", Ok + "{\"Messages\":[{\"Type\":1,\"Data\":{\"ResourcesVO\":{\"Resources\":[85,0,1400,320]},\"Id\":-1,"
				+ "\"MaxResourcesVO\":{\"Resources\":[100000,1000,20000,5000]}}},{\"Type\":15,\"Data\":{\"NewBattleReports\":2}}]}}}");
			var resources = Game.Resolve<ResourcesModel<ResourcesVO>>();
			var player = Game.Resolve<PlayerModel>();

			Game.Resolve<StartBattleCommand>().Fire(new StartBattleRequestVO(new List<int> { 1, 2 }));

			// NewBattleReports reaching 2 shows that the reply was processed, but resource index 2
			// still holds its earlier 1500. The resource message stays pending while the battle is
			// active.
			Assert.True(Game.RunUntil(() => player.NewBattleReports.Value == 2, 5f));
			Assert.Equal(1500, resources.Resources.Value.Resources[2]);
			// nothing in the first commit ends the battle model's battle: done here as the return to the Game scene would
			Game.Resolve<BattleModel>().IsActive = false;
			// Once the battle is inactive, firing this signal applies the held message, and index
			// 2 becomes 1400.
			Game.Resolve<ServerSignal.ProcessPendingServerMessagesSignal>().Fire();
			Assert.Equal(1400, resources.Resources.Value.Resources[2]);
		}

		[Fact]
		public void EndBattleUpdatesStandingsVictoryAndCrateSlots()
		{
			StartToCombatScene();
			// The two rewards target slots 2 and 3 with reward Ids 3 and 2. The inbox asserted
			// below keeps its first two entries, 4 and 6, and takes Id 3 at index 2 and Id 2 at
			// index 3.
			Game.Reply("EndBattle", Ok + "{\"BattleResultVO\":{\"Trophies\":30,\"IsVictory\":true,\"HasPositionChanged\":true,\"OldPosition\":12,\"NewPosition\":9,"
				+ "\"Rewards\":[{\"_id\":\"reward-2\",\"SlotIndex\":2,\"RewardData\":{\"Id\":3,\"PrefabAssetId\":41,\"IconId\":42}},"
				+ "{\"_id\":\"reward-3\",\"SlotIndex\":3,\"RewardData\":{\"Id\":2,\"PrefabAssetId\":41,\"IconId\":42}}]}}}}");
			var player = Game.Resolve<PlayerModel>();
			// Set to true first so that the last assert shows the command clearing it.
			player.NoCrateRewardFullPopupShown = true;

			Game.Resolve<EndBattleCommand>().Fire(new EndBattleRequestVO(true, 3, -1, new List<TombstoneVO>(), 1f, 3, BattleMode.PVP));

			// NewPosition 9 becomes the player's position and OldPosition 12 the old one, which is
			// what raises the standings popup flag.
			Assert.True(Game.RunUntil(() => player.LeaderboardPosition == 9, 5f));
			Assert.Equal(12, player.OldLeaderboardPosition);
			Assert.True(Game.Resolve<GameManager>().MustShowNewStandingsPopup);
			Assert.True(Game.Resolve<BattleModel>().IsLastResultVictory);
			Assert.Equal(new[] { 4, 6, 3, 2 }, player.RewardsInbox.Select(r => r.RewardData.Id));
			Assert.False(player.NoCrateRewardFullPopupShown);
		}

		[Fact]
		public void GetBattleReportsShowsTheColonyDestroyedOnlyForANewLostDefense()
		{
			Game.StartToGameScene();
			// Only r-1 has no Victory. With NewBattleReports at 2, the test expects
			// ShowDestroyedColonyCommand to fire exactly once.
			Game.Reply("GetBattleReports", Ok + "{\"BattleReports\":[{\"_id\":\"r-0\",\"Victory\":true},{\"_id\":\"r-1\"},{\"_id\":\"r-2\",\"Victory\":true}]}}}");
			Game.Resolve<PlayerModel>().NewBattleReports.Value = 2;
			int destroyed = 0;
			var colony = Game.Resolve<ShowDestroyedColonyCommand>();
			colony += () => destroyed++;

			Game.Resolve<GetBattleReportCommand>().Fire(new GetBattleReportRequestVO());

			Assert.True(Game.RunUntil(() => destroyed > 0, 5f));
			// The condition never holds, so this runs a further half second whose result is
			// ignored; a second firing within that time would fail the count below.
			Game.RunUntil(() => false, 0.5f);
			Assert.Equal(1, destroyed);
		}
	}
}
