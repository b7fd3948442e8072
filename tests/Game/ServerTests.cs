/*
 * Drives the game through the Game harness with canned server replies and checks how each reply
 * reaches the client: authentication, a command's success and error handlers,
 * BadConnectionManager's timeout and slow-request indicators, and messages carried inside a reply.
 * Each test sets the reply for a request name with Game.Reply and fires the request. It then steps
 * the game with Game.RunUntil until a condition holds or the time limit passes, and asserts the
 * boolean result.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BriroTia.Tests
{
	public class ServerTests
	{
		/// <summary>
		/// The first case is a successful reply for user u-9 with IsUpdateNeeded set; the second is
		/// an error reply, after which no non-null response is expected.
		/// </summary>
		[Theory]
		[InlineData("{\"authToken\":\"t-9\",\"userId\":\"u-9\",\"scriptData\":{\"Success\":true,\"Data\":{\"UserId\":\"u-9\",\"IsUpdateNeeded\":true}}}", "u-9")]
		[InlineData("{\"error\":{\"DETAILS\":\"UNRECOGNISED\"}}", null)]
		public void DeviceAuthenticationGivesTheAuthenticateSignalTheReplysResponse(string reply, string userId)
		{
			Game.Start();
			Game.Reply("DeviceAuthenticationRequest", reply);
			var responses = new List<AuthenticaticationResponseVO>();
			var signal = Game.Resolve<AuthenticateSignal>();
			// Null payloads are skipped, so an error reply leaves responses empty even if the
			// signal fires.
			signal += vo => { if (vo != null) responses.Add(vo); };

			// Not asserted: in the error case nothing arrives and the loop runs out its five
			// seconds.
			Game.RunUntil(() => responses.Count > 0, 5f);

			// A null userId maps to an empty expected sequence; otherwise exactly one response
			// with that id is expected.
			Assert.Equal(userId == null ? new string[0] : new[] { userId }, responses.Select(r => r.UserId));
			// For the error case this passes trivially, since All over an empty list succeeds.
			Assert.All(responses, r => Assert.True(r.IsUpdateNeeded && !r.IsMaintenance));
		}

		[Fact]
		public void AServiceReplyReachesItsHandlersDoSuccess()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			Game.Reply("SetUserName", "{\"scriptData\":{\"Success\":true,\"Data\":{\"Result\":true}}}");

			Game.Resolve<SetUserNameServiceCommand>().Fire(new SetUserNameRequestVO("Zed"));

			// The name changes only once the game is stepped, so the check waits up to two
			// seconds.
			Assert.True(Game.RunUntil(() => player.UserName.Value == "Zed", 2f));
			Assert.True(player.HasSetName.Value);
		}

		/// <summary>
		/// The key inside the error object selects the path: a GameException entry shows the
		/// localized text alone, while a DETAILS entry is prefixed with Unknown Error:.
		/// </summary>
		[Theory]
		[InlineData("GameException", "You can't change your name anymore.")]
		[InlineData("DETAILS", "Unknown Error:You can't change your name anymore.")]
		public void AnErrorReplyReachesDoFailWhichShowsANegativeMessage(string key, string message)
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			// Captured before the request so the test can show a failed rename leaves the name as
			// it was.
			var name = player.UserName.Value;
			var shown = new List<(string, MessageType)>();
			var signal = Game.Resolve<UISignal.DisplayMessageSignal>();
			signal += (text, type) => shown.Add((text, type));
			Game.Reply("SetUserName", "{\"error\":{\"" + key + "\":\"RC_NEGATIVE_ALERT_060\"}}");

			Game.Resolve<SetUserNameServiceCommand>().Fire(new SetUserNameRequestVO("Zed"));
			Game.RunUntil(() => shown.Count > 0, 2f);

			// Exactly one message of type Negative; a second message would fail the comparison.
			Assert.Equal(new[] { (message, MessageType.Negative) }, shown);
			Assert.Equal(name, player.UserName.Value);
		}

		[Fact]
		public void ATimeoutShowsTheFailedRequestAndRetryResendsIt()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			var failedRoot = BadConnectionManager.Instance.transform.Find("requestFailedRoot").gameObject;

			// No reply is set for SetUserName before this request is fired.
			Game.Resolve<SetUserNameServiceCommand>().Fire(new SetUserNameRequestVO("Zed"));
			// The two windows pin the timeout: the failed indicator stays hidden for the first 14
			// seconds and must appear within the next 2, so between 14 and 16 seconds after
			// firing.
			Assert.False(Game.RunUntil(() => failedRoot.activeSelf, 14f));
			Assert.True(Game.RunUntil(() => failedRoot.activeSelf, 2f));

			// Set before Retry so that the resent request is answered with success.
			Game.Reply("SetUserName", "{\"scriptData\":{\"Success\":true,\"Data\":{\"Result\":true}}}");
			BadConnectionManager.Instance.OnRetryClicked();

			// Checked before any game step, so the indicator must hide as soon as Retry is
			// clicked.
			Assert.False(failedRoot.activeSelf);
			Assert.True(Game.RunUntil(() => player.UserName.Value == "Zed", 2f));
		}

		[Fact]
		public void ASlowReplyShowsTheSlowSignUntilItComes()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			var slowRoot = BadConnectionManager.Instance.transform.Find("requestSlowRoot").gameObject;
			Assert.False(slowRoot.activeSelf);
			Game.Reply("SetUserName", "{\"delay\":3,\"scriptData\":{\"Success\":true,\"Data\":{\"Result\":true}}}");

			Game.Resolve<SetUserNameServiceCommand>().Fire(new SetUserNameRequestVO("Zed"));

			// With delay 3, the slow indicator must stay hidden for 1.9 seconds, appear by 2.4
			// seconds, and hide again by 4.4 seconds, once the reply has come and applied the
			// name.
			Assert.False(Game.RunUntil(() => slowRoot.activeSelf, 1.9f));
			Assert.True(Game.RunUntil(() => slowRoot.activeSelf, 0.5f));
			Assert.True(Game.RunUntil(() => !slowRoot.activeSelf, 2f));
			Assert.Equal("Zed", player.UserName.Value);
		}

				/// <summary>
				/// A message of Type 1 with current and maximum resource arrays; the current array
				/// 86, 0, 1234, 321 is what the test expects in ResourcesModel.
				/// </summary>
				const string Resources = "{\"Type\":1,\"Data\":{\"ResourcesVO\":{\"Resources\":[86,0,1234,321]},\"MaxResourcesVO\":{\"Resources\":[100000,1000,20000,5000]}}}";

		/// <summary>
		/// Covers both ways a reply carries messages: in scriptData's Data.Messages, and in a
		/// top-level messages array wrapping each under data. Result false shows the messages are
		/// applied even though the rename fails.
		/// </summary>
		[Theory]
		[InlineData("{\"scriptData\":{\"Success\":true,\"Data\":{\"Result\":false,\"Messages\":[" + Resources + "]}}}")]
		[InlineData("{\"messages\":[{\"data\":" + Resources + "}],\"scriptData\":{\"Success\":true,\"Data\":{\"Result\":false}}}")]
		public void MessagesPushedInAReplyReachTheServerMessageManager(string reply)
		{
			Game.StartToGameScene();
			Game.Reply("SetUserName", reply);

			Game.Resolve<SetUserNameServiceCommand>().Fire(new SetUserNameRequestVO("Zed"));

			var resources = Game.Resolve<ResourcesModel<ResourcesVO>>().Resources;
			Assert.True(Game.RunUntil(() => resources.Value.Resources.SequenceEqual(new[] { 86, 0, 1234, 321 }), 2f));
		}
	}
}
