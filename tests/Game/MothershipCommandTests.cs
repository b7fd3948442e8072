/*
 * Drives the mothership upgrade and claim commands against canned server replies and checks the
 * model, signals and screens they leave behind. Each test starts the game scene, hooks a model
 * signal with a flag, queues the command's reply with Commands.Reply, fires the command, then
 * waits with Game.RunUntil for up to 5 before asserting on the model.
 */
using Xunit;

namespace BriroTia.Tests
{
	public class MothershipCommandTests
	{
		[Fact]
		public void UpgradeMothershipStructureStartsTheUpgrade()
		{
			Game.StartToGameScene();
			var mothership = Game.Resolve<MothershipModel>();
			bool changed = false;
			var mothershipChanged = Game.Resolve<ModelSignal.MothershipChangedSignal>();
			// The flag flips only if the command's success path raises the changed signal, so
			// RunUntil returning true below proves the signal fired.
			mothershipChanged += () => changed = true;
			// Queued before Fire so that the request the command sends finds its answer.
			Commands.Reply("mothership", "UpgradeMothershipStructure");

			Game.Resolve<UpgradeMothershipStructureCommand>().Fire(new UpgradeMothershipStructureRequestVO(10, false));

			Assert.True(Game.RunUntil(() => changed, 5));
			Assert.Equal(MothershipStructureStatus.Upgrading, mothership.Get(10).Status);
			Assert.Equal(10, mothership.GetUpgradingStructure().TemplateId);
			// Same, not Equal: the level entry must hold the very template object the model
			// returns for id 10.
			Assert.Same(mothership.GetStructure(10), mothership.Get(10).StructureTemplate);
			// False here shows the command released its block once the reply was handled.
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void ClaimMothershipUpgradeRaisesTheLevelAndShowsTheLevelUpScreen()
		{
			Game.StartToGameScene();
			var mothership = Game.Resolve<MothershipModel>();
			bool achievementsChecked = false;
			var reachAchievement = Game.Resolve<ModelSignal.UpdateReachAchivement>();
			reachAchievement += () => achievementsChecked = true;
			Commands.Reply("mothership", "ClaimMothershipUpgrade");

			Game.Resolve<ClaimMothershipStructureUpgradeCommand>().Fire(new ClaimMothershipUpgradeServiceRequestVO(10, false));

			// Waits on the level itself reaching 2, the value the claim changes, rather than on a
			// signal.
			Assert.True(Game.RunUntil(() => mothership.Get(10).Level == 2, 5));
			Assert.True(Commands.Shows<LevelUpStructureFullscreenContent>());
			Assert.True(achievementsChecked);
			Assert.False(Commands.Blocked);
		}
	}
}
