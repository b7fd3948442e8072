/*
 * Fires each hero command with the heroes entries of the command data as replies, then checks
 * HeroModel or the tower-selection signal. LevelUpHero keeps the screen blocked while its request
 * is out, and MarkHeroAsSeen changes the model with no frame stepped.
 */
using System.Linq;
using Xunit;

namespace BriroTia.Tests
{
	public class HeroCommandTests
	{
		[Fact]
		public void LevelUpHeroTakesTheNewLevelTheServerPushes()
		{
			Game.StartToGameScene();
			var heroes = Game.Resolve<HeroModel>();
			Commands.Reply("heroes", "LevelUpHero");

			Game.Resolve<LevelUpHeroCommand>().Fire(new LevelUpHeroServiceRequestVO(1, false));

			// Checked straight after Fire, before any frame runs: the request blocks the screen,
			// and handling the reply unblocks it.
			Assert.True(Commands.Blocked);
			Assert.True(Game.RunUntil(() => !Commands.Blocked, 5));
			// Level 3 with no tokens left comes from the LevelUpHero entry.
			Assert.Equal(3, heroes.GetUserHeroVO(1).Level);
			Assert.Equal(0, heroes.GetUserHeroVO(1).Tokens);
		}

		[Fact]
		public void AssignHeroToDeckTakesTheDeckTheServerPushes()
		{
			Game.StartToGameScene();
			var heroes = Game.Resolve<HeroModel>();
			Commands.Reply("heroes", "AssignHeroToDeck");

			Game.Resolve<AssignHeroToDeckCommand>().Fire(new AssignHeroToDeckServiceRequestVO(1, 1));

			Assert.True(Game.RunUntil(() => heroes.GetUserHeroVO(1).DeckIndex == 1, 5));
			// The deck lists hero 2 first, then the newly assigned hero 1.
			Assert.Equal(new[] { 2, 1 }, heroes.GetHeroesFromDeck().Select(h => h.Id));
		}

		[Fact]
		public void AssignHeroToDefenseSelectsTheHeroOfTheTower()
		{
			Game.StartToGameScene();
			(int slot, int hero) selected = default;
			var towerHero = Game.Resolve<UISignal.ChangeHeroTowerSelectedHero>();
			towerHero += (slot, hero) => selected = (slot, hero);
			Commands.Reply("heroes", "AssignHeroToDefense");

			Game.Resolve<AssignHeroToDefenseCommand>().Fire(new AssignHeroToDefenseRequestVO(1, 3));

			// default is (0, 0), so any other pair from the signal ends the wait.
			Assert.True(Game.RunUntil(() => selected != default, 5));
			Assert.Equal((1, 3), selected);
		}

		[Fact]
		public void MarkHeroAsSeenClearsTheNewMark()
		{
			Game.StartToGameScene();
			var heroes = Game.Resolve<HeroModel>();
			// The start holds an unseen hero; clearing hero 2 alone clears hasNewHero.
			Assert.True(heroes.hasNewHero.Value);
			Commands.Reply("heroes", "MarkHeroAsSeen");

			Game.Resolve<MarkHeroAsSeenCommand>().Fire(new MarkHeroAsSeenServiceRequestVO(2, heroes.GetUserHeroVO(2)));

			// No frames are stepped before these checks, so the change is made while the command
			// fires.
			Assert.False(heroes.GetUserHeroVO(2).IsNew);
			Assert.False(heroes.GetUserHeroVO(2).IsNewReactive.Value);
			Assert.False(heroes.hasNewHero.Value);
		}
	}
}
