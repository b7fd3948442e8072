/*
 * Runs the chat flow end to end. Each test starts the game scene, sets the server's reply for a
 * chat service and fires a command or a SocialPanel action. It then steps frames with
 * Game.RunUntil until ChatModel or the display signal shows the outcome. Pushed builds a success
 * reply carrying one chat message, so sending and liking can be checked as the message the model
 * ends up holding.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BriroTia.Tests
{
	// The chat handlers keep no state: the server answers with the chat messages it pushes (Data.Messages, ChatMessage),
	// which the base handler hands on to the ChatModel.
	public class ChatCommandTests
	{
		/// <summary>
		/// Builds the success envelope with the chat message nested two levels down, inside
		/// Data.Messages; likes and liked let the same id come back with a different like state.
		/// </summary>
		static string Pushed(string id, int likes, bool liked) =>
			"{\"scriptData\":{\"Success\":true,\"Data\":{\"Messages\":[{\"Type\":10,\"Data\":{\"Messages\":[{\"_id\":\"" + id
			+ "\",\"UserId\":\"5c0ffee0b1d0000000000001\",\"UserName\":\"Commander\",\"Message\":\"gg\",\"UTCTime\":1796860800,\"Likes\":"
			+ likes + ",\"IsLiked\":" + (liked ? "true" : "false") + "}]}}]}}}";

		/// <summary>
		/// Reads the text label of every ChatMessageItem under the panel in hierarchy order, so the
		/// assertions check the list as displayed rather than the model.
		/// </summary>
		static string[] Listed(SocialPanel panel) =>
			panel.GetComponentsInChildren<ChatMessageItem>().Select(i => i.transform.Find("messageLabel").GetComponent<RagnaUIText>().text).ToArray();

		[Fact]
		public void SocialPanelListsTheMessagesSendsNoEmptyOneAndDropsADeletedOne()
		{
			Game.StartToGameScene();
			var chat = Game.Resolve<ChatModel>();
			// Selecting the Social tab brings the panel up so FindObjectOfType can find it.
			Game.Resolve<UISignal.SelectTabSignal>().Fire(TabName.Social);
			var panel = UnityEngine.Object.FindObjectOfType<SocialPanel>();

			// A message of only a space must not reach the server: a full second of frames later
			// the model is still empty.
			panel.OnSendMessage(" ");
			UnityEngine.UnityHost.Run(1f);
			Assert.Empty(chat.Messages);

			panel.OnSendMessage("gg");
			// No Game.Reply is set here, so the reply comes from the start's server folder, and it
			// leaves two messages: an earlier one followed by "gg".
			Assert.True(Game.RunUntil(() => chat.Messages.Count == 2, 5f));
			Assert.Equal(new[] { "Anyone for a raid?", "gg" }, Listed(panel));

			// GetComponentInChildren takes the first item in the hierarchy, which the assertion
			// above shows is the earlier message, so only "gg" should remain.
			panel.GetComponentInChildren<ChatMessageItem>().DeleteMessage();
			Assert.True(Game.RunUntil(() => chat.Messages.Count == 1, 5f));
			Assert.Equal(new[] { "gg" }, Listed(panel));
		}

		[Fact]
		public void SendChatMessageAddsTheMessageTheServerPushes()
		{
			Game.StartToGameScene();
			// The reply file is written before the command fires, because a reply applies from the
			// moment it is written.
			Game.Reply("SendChatMessage", Pushed("m-1", 0, false));
			var chat = Game.Resolve<ChatModel>();

			Game.Resolve<SendChatMessageServiceCommand>().Fire(new SendChatMessageServiceRequestVO("gg"));

			Assert.True(Game.RunUntil(() => chat.Messages.Count > 0, 5f));
			var message = Assert.Single(chat.Messages);
			Assert.Equal(("m-1", "gg", "Commander"), (message.Id, message.Message, message.UserName));
		}

		[Fact]
		public void LikeChatMessageReplacesTheMessageWithTheLikedOne()
		{
			Game.StartToGameScene();
			Game.Reply("SendChatMessage", Pushed("m-1", 0, false));
			// Two services, two replies: the send adds m-1 with no likes, and the like pushes the
			// same id back with one like and IsLiked set.
			Game.Reply("LikeChatMessage", Pushed("m-1", 1, true));
			var chat = Game.Resolve<ChatModel>();
			Game.Resolve<SendChatMessageServiceCommand>().Fire(new SendChatMessageServiceRequestVO("gg"));
			// The result is not asserted here; this only waits for the send to land before liking.
			Game.RunUntil(() => chat.Messages.Count > 0, 5f);

			// The like must replace m-1 in place, which the Single calls below check: a second
			// entry would make them throw.
			Game.Resolve<LikeChatMessageServiceCommand>().Fire(new LikeChatMessageServiceRequestVO("m-1"));

			Assert.True(Game.RunUntil(() => chat.Messages.Single().IsLiked, 5f));
			Assert.Equal(1, chat.Messages.Single().Likes);
		}

		[Fact]
		public void DeleteChatMessageShowsTheServersRefusal()
		{
			Game.StartToGameScene();
			Game.Reply("DeleteChatMessage", "{\"error\":{\"GameException\":\"RC_NEGATIVE_ALERT_034\"}}");
			var shown = new List<(string, MessageType)>();
			var display = Game.Resolve<UISignal.DisplayMessageSignal>();
			// Each shown text is collected with its MessageType, so the assertion can also check
			// that exactly one message appeared.
			display += (text, type) => shown.Add((text, type));

			Game.Resolve<DeleteChatMessageServiceCommand>().Fire(new DeleteChatMessageServiceRequestVO("m-1"));

			Assert.True(Game.RunUntil(() => shown.Count > 0, 5f));
			Assert.Equal(("Coming soon!", MessageType.Negative), shown.Single());
		}
	}
}
