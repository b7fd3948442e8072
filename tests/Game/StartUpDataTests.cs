/*
 * Starts the game to its Game scene and checks the values the start-up replies left in the server,
 * game data, player, map, missions, resources and mothership models, and in localized text.
 */
using System.Linq;
using Xunit;

namespace BriroTia.Tests
{
	public class StartUpDataTests
	{
		// The Loading scene fires each start-up service once (StartTests); here, what each handler put into its model.
		[Fact]
		public void EachStartUpReplyFillsItsModel()
		{
			Game.StartToGameScene();

			var server = Game.Resolve<ServerModel>();
			Assert.True(server.IsInit);
			Assert.Equal("DEV", server.ServerName);
			Assert.Equal((12, 1797292800), (server.SeasonId, server.SeasonEndTime));
			// Checked through ToLocalizedString, so the key must resolve to text loaded during
			// start-up.
			Assert.Equal("Coming soon!", "RC_NEGATIVE_ALERT_034".ToLocalizedString());
			Assert.Equal(14400, Game.Resolve<GameDataModel>().GameConfigs.FreeCrateCooldown);
			var player = Game.Resolve<PlayerModel>();
			Assert.Equal(("Commander", 250, 12), (player.UserName.Value, player.TrophiesCount, player.LeaderboardPosition));
			Assert.Equal(3, Game.Resolve<MapModel>().Slots.Count);
			Assert.Equal(3, Game.Resolve<PVEMissionsModel>().PVEMissions.Count);
			// Only index 2 of the resource array is compared.
			Assert.Equal(1500, Game.Resolve<ResourcesModel<ResourcesVO>>().Resources.Value.Resources[2]);
			var structures = Game.Resolve<MothershipModel>().Mothership.Structures;
			// Compared in order as template id and level pairs; template 3 at level 0 must still
			// get a StructureTemplate.
			Assert.Equal(new[] { (10, 1), (11, 1), (2, 1), (12, 1), (13, 1), (3, 0) }, structures.Select(s => (s.TemplateId, s.Level)));
			Assert.All(structures, s => Assert.NotNull(s.StructureTemplate));
		}
	}
}
