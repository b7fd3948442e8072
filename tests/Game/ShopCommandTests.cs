/*
 * Checks shop flows against canned server replies: a paid pack purchase, a subscription pack and
 * the shop offer request. PackReply builds a successful reply whose Pack has the given id and
 * purchase type, with an optional Crate. The tests observe the results through UI signals,
 * PlayerModel and ServerModel.
 */
using System.Collections.Generic;
using Xunit;

namespace BriroTia.Tests
{
	public class ShopCommandTests
	{
		/// <summary>
		/// A crate with id 5 and no rewards, reused in the pack and shop offer replies.
		/// </summary>
		const string Crate5 = "{\"Rewards\":[],\"Crate\":{\"Id\":5,\"Name\":\"RC_CRATE_005_NAME\",\"PrefabAssetId\":41,\"IconId\":42}}";

		/// <summary>
		/// When crate is null the Crate property is left out entirely, as in the subscription case.
		/// </summary>
		static string PackReply(string id, int purchaseType, string crate) =>
			"{\"scriptData\":{\"Success\":true,\"Data\":{\"Pack\":{\"Id\":\"" + id + "\",\"PurchaseType\":" + purchaseType + "}"
			+ (crate == null ? "" : ",\"Crate\":" + crate) + "}}}";

		[Fact]
		public void PurchasePackOfTheFirstTimeOfferEndsTheOfferOpensItsCrateAndConfirmsThePurchase()
		{
			Game.StartToGameScene();
			Game.Reply("PurchasePack", PackReply("com.brirotia.firsttime", 2, Crate5));
			var player = Game.Resolve<PlayerModel>();
			// Set nonzero so the test can see the purchase reset it to 0.
			player.FirstTimeOfferEndTime = 1796900000;
			IList<CrateOpeningVO> opened = null;
			var open = Game.Resolve<UISignal.OpenCrateSignal>();
			open += (crates, a, b) => opened = crates;
			Zendenor.ProductPurchaseResultVO purchase = null;

			// the store's paid purchase fires the PurchasePackCommand; the handler confirms it once the server has answered
			UnityEngine.Purchasing.StandardPurchasingModule.PayFor("com.brirotia.firsttime");
			Game.Resolve<Zendenor.IProductShopManager>().Purchase("com.brirotia.firsttime", result => purchase = result);

			// Purchase type 2 with a crate opens exactly that crate, clears the first-time offer
			// end time, leaves the VIP end time at 0, and the shop manager's callback reports
			// success.
			Assert.True(Game.RunUntil(() => opened != null, 5f));
			Assert.Equal(5, Assert.Single(opened).Crate.Id);
			Assert.Equal(0, player.FirstTimeOfferEndTime);
			Assert.Equal(0, player.VIPStatusEndTime);
			Assert.True(purchase.Success);
		}

		[Fact]
		public void PurchasePackOfASubscriptionStartsTheVIPStatus()
		{
			Game.StartToGameScene();
			Game.Reply("PurchasePack", PackReply("com.brirotia.vip", 1, null));
			var player = Game.Resolve<PlayerModel>();
			// Read before firing; the end time may be computed a second later, hence the upper
			// bound of now plus 2592001.
			int now = Game.Resolve<ServerModel>().UTCTime.Value;
			bool? vip = null;
			var setVip = Game.Resolve<UISignal.SetVIPModeSignal>();
			setVip += on => vip = on.Value;

			// The asserts follow Fire with no RunUntil, so the VIP signal and end time must be set
			// by the time Fire returns.
			Game.Resolve<PurchasePackCommand>().Fire(new PurchasePackRequestVO("com.brirotia.vip", "receipt", "signature", 2592000));

			Assert.True(vip);
			Assert.InRange(player.VIPStatusEndTime, now + 2592000, now + 2592001);
			Assert.True(player.IsVIP());
		}

		[Fact]
		public void GetShopOfferRestartsTheFreeCrateCooldownAndShowsTheCrates()
		{
			Game.StartToGameScene();
			Game.Reply("GetShopOffer", "{\"scriptData\":{\"Success\":true,\"Data\":{\"Crates\":[" + Crate5 + "]}}}");
			var player = Game.Resolve<PlayerModel>();
			var server = Game.Resolve<ServerModel>();
			IList<CrateOpeningVO> shown = null;
			var show = Game.Resolve<ShowOpenCrateFullScreenCommand>();
			show += (crates, a, b) => shown = crates;

			Game.Resolve<GetShopOfferCommand>().Fire(new GetShopOfferServiceRequestVO());

			Assert.True(Game.RunUntil(() => shown != null, 5f));
			Assert.Equal(5, Assert.Single(shown).Crate.Id);
			// The next offer is expected 14400 seconds after server time, the FreeCrateCooldown
			// loaded at start-up; 14399 allows for a tick between the two reads.
			Assert.InRange(player.NextShopOfferAvailability.Value - server.UTCTime.Value, 14399, 14400);
		}
	}
}
