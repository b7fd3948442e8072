/*
 * Fires each quest and operation service command against a canned "quests" reply and checks how
 * QuestModel, OperationModel and PlayerModel take the answer. Every test starts the game scene,
 * queues the reply under the command's name, fires the command, then waits with Game.RunUntil on
 * the model field the reply should change before asserting exact values from that reply.
 */
using System.Linq;
using Xunit;

namespace BriroTia.Tests
{
	public class QuestCommandTests
	{
		[Fact]
		public void ClaimQuestCrateShowsTheCrateAndTakesTheNextQuestCrate()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			Commands.Reply("quests", "ClaimQuestCrate");

			Game.Resolve<ClaimQuestCrateCommand>().Fire(new ClaimQuestCrateServiceRequestVO());

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			Assert.Contains("Quest crate", Commands.OpenedCrate());
			// The reply's next quest crate has id 5; the Same check below shows the quest model
			// hands out that very PlayerModel crate object.
			Assert.Equal(5, player.QuestCrate.Id);
			Assert.Same(player.QuestCrate, Game.Resolve<QuestModel>().GetQuestCrateReward());
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void ClaimQuestRewardMarksTheQuestClaimedLeavingNoneToClaim()
		{
			Game.StartToGameScene();
			var quests = Game.Resolve<QuestModel>();
			// Precondition: the starting state has a quest to claim, so the flag going false later
			// is caused by this claim.
			Assert.True(quests.IsQuestToClaim.Value);
			Commands.Reply("quests", "ClaimQuestReward");

			Game.Resolve<ClaimQuestRewardCommand>().Fire(new ClaimQuestRewardServiceRequestVO(1));

			// Checked right after Fire, before any waiting: the claim blocks commands while its
			// request is out.
			Assert.True(Commands.Blocked);
			Assert.True(Game.RunUntil(() => !quests.IsQuestToClaim.Value, 5));
			// Single also asserts that exactly one quest sits in slot 1.
			var quest = quests.GetQuests().Single(q => q.SlotIndex == 1);
			Assert.Equal(QuestStatus.Claimed, quest.Status);
			Assert.Equal(1796875200, quest.EndCooldownTime);
		}

		[Fact]
		public void DiscardQuestRestartsTheDiscardCooldown()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			Commands.Reply("quests", "DiscardQuest");

			Game.Resolve<DiscardQuestCommand>().Fire(new DiscardQuestServiceRequestVO(0));

			// Waits until the discard time differs from its starting value, so any write by the
			// command ends the wait.
			Assert.True(Game.RunUntil(() => player.NextQuestDiscardAvailableTime != 1796860800, 5));
			// The expected time is 14400 past ServerModel.UTCTime as read at the check.
			Assert.Equal(Game.Resolve<ServerModel>().UTCTime.Value + 14400, player.NextQuestDiscardAvailableTime);
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void GetUserQuestsTakesTheQuestsTheServerPushes()
		{
			Game.StartToGameScene();
			var quests = Game.Resolve<QuestModel>();
			Commands.Reply("quests", "GetUserQuests");

			// Fired with null: this command takes no request data.
			Game.Resolve<GetUserQuestsServiceCommand>().Fire(null);

			Assert.True(Game.RunUntil(() => quests.GetQuests().Any(q => q.Name == "RC_QUEST_004_NAME"), 5));
			// The order 0, 2, 1 is asserted, so GetQuests is expected unsorted by slot index.
			Assert.Equal(new[] { 0, 2, 1 }, quests.GetQuests().Select(q => q.SlotIndex));
			Assert.False(quests.IsQuestToClaim.Value);
		}

		[Fact]
		public void GetUserOperationsTakesTheOperationsTheServerPushes()
		{
			Game.StartToGameScene();
			var operations = Game.Resolve<OperationModel>();
			Commands.Reply("quests", "GetUserOperations");

			Game.Resolve<GetUserOperationsServiceCommand>().Fire(null);

			// Indexing [1] needs at least two operations; the exact count of 2 is checked last.
			Assert.True(Game.RunUntil(() => operations.GetOperations()[1].Stars == 3, 5));
			Assert.True(operations.GetOperations()[1].IsCompleted);
			Assert.Equal(1796947200, operations.GetOperations()[1].EndCooldownTime);
			Assert.Equal(2, operations.GetOperations().Count);
		}
	}
}
