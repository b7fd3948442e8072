/*
 * Checks the start-up path from the Loading scene: a normal server reaches the Game scene with
 * player, game data and mothership loaded. The server-maintenance profile stays in Loading with
 * the maintenance popup shown and no user id.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace BriroTia.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartsFromLoadingToTheGameSceneOnTheServerReplies()
		{
			Game.StartToGameScene();

			Assert.Equal("5c0ffee0b1d0000000000001", Game.Resolve<PlayerModel>().UserId);
			Assert.True(Game.Resolve<GameDataModel>().IsInit);
			Assert.NotNull(Game.Resolve<MothershipModel>().Mothership);
			Assert.NotNull(Object.FindObjectOfType<GameSceneMediator>());
		}

		[Fact]
		public void AMaintenanceReplyShowsTheMaintenancePopupAndGoesNoFurther()
		{
			Game.Start(server: "server-maintenance");
			// The condition never holds, so this steps the game for the full ten seconds before
			// checking that it stayed in Loading.
			Game.RunUntil(() => false, 10f);

			Assert.Equal("Loading", SceneManager.GetActiveScene().name);
			var maintenance = Object.FindObjectOfType<MaintenanceSmallContent>();
			Assert.True(maintenance != null && maintenance.gameObject.activeInHierarchy);
			Assert.Null(Game.Resolve<PlayerModel>().UserId);
		}
	}
}
