/*
 * Checks that SetUserNameServiceCommand renames the player only on an accepted reply, running once
 * with the reply's Result true and once with it false.
 */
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
			// Cleared first so HasSetName turning true can only come from this command.
			player.HasSetName.Value = false;

			Game.Resolve<SetUserNameServiceCommand>().Fire(new SetUserNameRequestVO("Nova"));

			// The wait's result is not asserted: on refusal HasSetName stays false, the wait runs
			// out after 1 and the name stays "Commander".
			Game.RunUntil(() => player.HasSetName.Value, 1f);

			Assert.Equal((accepted, name), (player.HasSetName.Value, player.UserName.Value));
		}
	}
}
