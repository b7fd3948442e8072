using System;
using System.Collections.Generic;
using Xunit;

namespace BriroTia.Tests
{
	public class PlayerCommandTests
	{
		[Theory]
		[InlineData(true, "Nova")]
		[InlineData(false, "Commander")]
		public void SetUserNameRenamesThePlayerOnlyWhenTheServerAccepts(bool accepted, string name)
		{
			Game.StartToGameScene();
			Game.Reply("SetUserName", "{\"scriptData\":{\"Success\":true,\"Data\":{\"Result\":" + (accepted ? "true" : "false") + "}}}");
			var player = Game.Resolve<PlayerModel>();
			player.HasSetName.Value = false;

			Game.Resolve<SetUserNameServiceCommand>().Fire(new SetUserNameRequestVO("Nova"));

			Game.RunUntil(() => player.HasSetName.Value, 1f);

			Assert.Equal((accepted, name), (player.HasSetName.Value, player.UserName.Value));
		}

		// These handlers keep nothing of their reply themselves: what the server pushes with it reaches the models.
		[Theory]
		[InlineData("SyncData")]
		[InlineData("UpdateUserFTUECurrentStep")]
		[InlineData("CheatService")]
		[InlineData("Log")]
		[InlineData("WatchLanding")]
		public void TheMessagesPushedWithTheReplyReachTheModels(string serviceId)
		{
			Game.StartToGameScene();
			Game.Reply(serviceId, "{\"scriptData\":{\"Success\":true,\"Data\":{\"Messages\":[{\"Type\":1,\"Data\":{\"ResourcesVO\":{\"Resources\":[85,0,1234,320]},"
				+ "\"Id\":-1,\"MaxResourcesVO\":{\"Resources\":[100000,1000,20000,5000]}}}]}}}");
			var resources = Game.Resolve<ResourcesModel<ResourcesVO>>();
			var fire = new Dictionary<string, Action>
			{
				["SyncData"] = () => Game.Resolve<SyncDataServiceCommand>().Fire(null),
				["UpdateUserFTUECurrentStep"] = () => Game.Resolve<UpdateUserFTUECommand>().Fire(new UpdateUserFTUERequestVO(2)),
				["CheatService"] = () => Game.Resolve<CheatServiceCommand>().Fire(new CheatServiceRequestVO(1, "token", 500)),
				["Log"] = () => Game.Resolve<LoggerServiceCommand>().Fire(new LoggerServiceRequestVO("Error", "boom")),
				["WatchLanding"] = () => Game.Resolve<WatchLandingCommand>().Fire(new WatchLandingRequestVO()),
			};

			fire[serviceId]();

			Assert.True(Game.RunUntil(() => resources.Resources.Value.Resources[2] == 1234, 5f));
		}
	}
}
