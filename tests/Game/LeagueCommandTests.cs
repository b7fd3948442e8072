/*
 * Checks the league commands. A scripted leaderboard reply updates the player's trophies and
 * reaches the refresh command, league details reach their display signal, and new standings reach
 * the popup content. Entries is a two-row leaderboard; its second row has the player's name,
 * position 12 and the 275 trophies the player model is expected to take.
 */
using System.Collections.Generic;
using Xunit;

namespace BriroTia.Tests
{
	public class LeagueCommandTests
	{
		const string Entries = "{\"scriptData\":{\"Success\":true,\"Data\":{\"LeagueId\":1,\"ListLeaderboardEntryVO\":["
			+ "{\"Position\":1,\"Trophies\":400,\"UserName\":\"Ace\",\"Level\":5,\"UserId\":\"u-ace\"},"
			+ "{\"Position\":12,\"Trophies\":275,\"UserName\":\"Commander\",\"Level\":3,\"UserId\":\"5c0ffee0b1d0000000000001\"}]}}}";

		[Fact]
		public void GetLeaderboardSetsThePlayersTrophiesAndRefreshesThePanel()
		{
			Game.StartToGameScene();
			Game.Reply("GetLeaderboard", Entries);
			IList<LeaderboardEntryVO> shown = null;
			int league = -1;
			var refresh = Game.Resolve<RefreshLeaderboardPanelCommand>();
			// The listener captures both arguments the refresh receives; the league id is read
			// through Value.
			refresh += (list, id) => { shown = list; league = id.Value; };

			Game.Resolve<GetLeaderboardCommand>().Fire(new LeaderboardRequestVO(1));

			Assert.True(Game.RunUntil(() => shown != null, 5f));
			Assert.Equal(2, shown.Count);
			Assert.Equal(1, league);
			Assert.Equal(275, Game.Resolve<PlayerModel>().TrophiesCount);
		}

		[Fact]
		public void GetLeagueDetailsShowsTheLeagueInfos()
		{
			Game.StartToGameScene();
			Game.Reply("GetLeagueDetails", "{\"scriptData\":{\"Success\":true,\"Data\":{\"CrateList\":[{\"Id\":4,\"Name\":\"RC_CRATE_004_NAME\",\"PrefabAssetId\":41,\"IconId\":42}],\"MapWidth\":8,\"MapHeight\":6,\"WallAmount\":12}}}");
			GetLeagueDetailsResponseVO infos = null;
			var display = Game.Resolve<UISignal.DisplayLeagueInfosSignal>();
			display += vo => infos = vo;

			Game.Resolve<GetLeagueDetailsCommand>().Fire(new GetLeagueDetailsRequestVO(1));

			Assert.True(Game.RunUntil(() => infos != null, 5f));
			Assert.Equal(4, Assert.Single(infos.CrateList).Id);
			Assert.Equal((8, 6, 12), (infos.MapWidth, infos.MapHeight, infos.WallAmount));
		}

		[Fact]
		public void GetNewStandingsGivesTheNewStandingsPopupTheLeague()
		{
			Game.StartToGameScene();
			Game.Reply("GetNewStandings", Entries);
			// Resolved before firing, so the test holds the same popup content that the command
			// fills.
			var popup = Game.Resolve<NewStandingsSmallContent>();

			Game.Resolve<GetNewStandingsCommand>().Fire(new LeaderboardRequestVO(1));

			Assert.True(Game.RunUntil(() => popup.LeagueVO != null, 5f));
			Assert.Equal(1, popup.LeagueVO.Id);
		}

		[Fact]
		public void NewStandingsListThePlayerOnceWhenTheirRankIsUnchanged()
		{
			Game.StartToGameScene();
			Game.Reply("GetNewStandings", Entries);
			// Matches the player's position of 12 in Entries, which the test name calls an
			// unchanged rank.
			Game.Resolve<PlayerModel>().OldLeaderboardPosition = 12;
			var popup = Game.Resolve<NewStandingsSmallContent>();

			Game.Resolve<GetNewStandingsCommand>().Fire(new LeaderboardRequestVO(1));

			Assert.True(Game.RunUntil(() => popup.LeagueVO != null, 5f));
			// Another second of frames after LeagueVO is set, so the popup can finish building its
			// rows before they are counted.
			Game.RunUntil(() => false, 1f);
			Assert.Equal(3, popup.GetNumberOfCells(null)); // two players and the promotion line
		}
	}
}
