/*
 * Opens the Game scene's popups, panels and flows the way the game does, through show commands,
 * button handlers and signals, then reads what is on screen and compares it with the models. The
 * static helpers carry every test: Shown waits 0.3 and asserts the resolved content is active,
 * Title reads the enclosing BasePopup's title, Texts gathers RagnaUIText strings by object name, L
 * formats a localized key, Shows tests for an active child by name, and Messages records later
 * DisplayMessageSignal texts. Some tests chain screens (stack and close, scene changes, crate
 * claims) and assert each step before the next action.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace BriroTia.Tests
{
	// The Game scene's popups, each opened as the game opens it (a show command or a button) and read as `screen` shows it.
	public class ScreenTests
	{
		/// <summary>
		/// Runs the host for 0.3 first so work the show triggered has time to run, then asserts the
		/// content is active; resolving alone does not prove it is shown.
		/// </summary>
		static T Shown<T>() where T : BasePopupContent
		{
			UnityHost.Run(0.3f);
			var content = Game.Resolve<T>();
			Assert.True(content.gameObject.activeInHierarchy, typeof(T).Name + " is not shown");
			return content;
		}

		/// <summary>
		/// Assumes the content sits under a BasePopup; otherwise GetComponentInParent returns null
		/// and reading titleText throws.
		/// </summary>
		static string Title(Component content) => content.GetComponentInParent<BasePopup>().titleText.text;

		/// <summary>
		/// GetComponentsInChildren without arguments skips inactive objects, so hidden labels are
		/// not collected; results keep hierarchy order, which the sequence assertions rely on.
		/// </summary>
		static string[] Texts(Component root, string name) =>
			root.GetComponentsInChildren<RagnaUIText>().Where(t => t.name == name).Select(t => t.text).ToArray();

		/// <summary>
		/// Localizes the key first, then fills its {0}, {1}, ... placeholders with args in order.
		/// </summary>
		static string L(string key, params object[] args) => string.Format(key.ToLocalizedString(), args);

		/// <summary>
		/// Returns the first active object of type T in the loaded scenes, or null if none.
		/// </summary>
		static T Find<T>() where T : Component => Object.FindObjectOfType<T>();

		/// <summary>
		/// Counts child Images named with a "star" prefix whose sprite is named "won", e.g. three
		/// such images give 3.
		/// </summary>
		static int WonStars(Component item) => item.GetComponentsInChildren<UnityEngine.UI.Image>().Count(i => i.name.StartsWith("star") && i.sprite.name == "won");

		[Fact]
		public void CrateInfoAndRewardsInboxShowTheCratesOfTheModels()
		{
			Game.StartToGameScene();
			var configs = Game.Resolve<GameDataModel>().GameConfigs;
			var freeCrate = Game.Resolve<GameDataModel>().CrateModel.Get(configs.FreeCrateId);

			Game.Resolve<ShowCrateInfoPopupCommand>().Fire(freeCrate, -1, CrateInfoMode.NormalCrate);

			var info = Shown<CrateInfosSmallContent>();
			Assert.Equal(L("RC_GENERAL_PANEL_274", freeCrate.Name.ToLocalizedString()), Title(info));
			// The SC1 label shows the first and second reward entries joined by a dash, e.g. 100
			// and 200 give "100-200".
			Assert.Equal(new[] { freeCrate.SC1Reward[0] + "-" + freeCrate.SC1Reward[1] }, Texts(info, "sc1ValueLabel"));

			Find<HomePanel>().OpenRewardInbox();

			var inbox = Shown<RewardsInboxPanelContent>();
			// Inbox entries with no RewardData are expected to show an empty name, so labels match
			// inbox entries one to one.
			var names = Game.Resolve<PlayerModel>().RewardsInbox.Select(r => r.RewardData == null ? "" : r.RewardData.Name.ToLocalizedString());
			Assert.Equal(names, Texts(inbox, "crateNameLabel"));
		}

		[Fact]
		public void HeroUnlockedShowsTheHerosUnlockText()
		{
			Game.StartToGameScene();
			var hero = Game.Resolve<HeroModel>().Get(3);

			Game.Resolve<ShowHeroUnlockedFullscreenCommand>().Fire(hero);

			var content = Shown<HeroUnlockFullscreenContent>();
			Assert.Contains(hero.UnlockText.ToLocalizedString(), Texts(content, "Label"));
		}

		[Fact]
		public void MothershipPanelPlacesEachStructureWithArtAtAnAnchorWithItsLevel()
		{
			Game.StartToGameScene();
			var mothership = Game.Resolve<MothershipModel>();
			// Structures with AssetResourceId -1 have no art and get no anchor, so they add no
			// level label.
			var placed = mothership.GetOrderedMothershipStructures().Where(s => s.AssetResourceId != -1);
			var infos = Object.FindObjectsOfType<StructureStatusInfosComponent>();
			Assert.Equal(placed.Select(s => mothership.Get(s.Id).Level.ToString()), infos.SelectMany(i => Texts(i, "levelLabel")));
			// Every anchor under StructuresContainer holds exactly one child, so none is left
			// empty or doubled.
			Assert.All(Find<MothershipComponent>().StructuresContainer.Cast<Transform>(), anchor => Assert.Equal(1, anchor.childCount));
		}

		[Fact]
		public void SubStructuresPanelListsTheCategorysStructuresAndStacksOnAnOpenPanel()
		{
			Game.StartToGameScene();
			var mothership = Game.Resolve<MothershipModel>();
			// Entry 11's template PerkValue names the category whose structures the panel lists.
			var category = mothership.Get(11);
			// The quests panel is opened first so the test can see the sub-structures panel stack
			// over it and closing return to it.
			Find<HomePanel>().OpenQuestsPanel();
			var quests = Shown<QuestsPanelContent>();

			Game.Resolve<ShowMothershipSubStuctureInfoPanelContentCommand>().Fire(category);

			var content = Shown<MothershipSubStuctureInfoPanelContent>();
			Assert.Equal(mothership.GetCategory(category.StructureTemplate.PerkValue).Type.ToLocalizedString(), Title(content));
			var structures = mothership.GetCategoryStructures(category.StructureTemplate.PerkValue);
			// The configured count of coming-soon slots each add an empty name and level label
			// after the real structures.
			var comingSoon = Enumerable.Repeat("", Game.Resolve<GameDataModel>().GameConfigs.ComingSoonArsenalStructures);
			Assert.Equal(structures.Select(s => s.StructureTemplate.Name.ToLocalizedString()).Concat(comingSoon), Texts(content, "nameLabel"));
			Assert.Equal(structures.Select(s => s.Level.ToString()).Concat(comingSoon), Texts(content, "levelLabel"));
			Assert.False(quests.gameObject.activeInHierarchy);

			// Closing pops the stacked content, reactivating the quests panel with its own title.
			content.GetComponentInParent<BasePopup>().OnCloseButtonClick();

			Assert.True(quests.gameObject.activeInHierarchy);
			Assert.False(content.gameObject.activeInHierarchy);
			Assert.Equal("RC_GENERAL_BUTTON_021".ToLocalizedString(), Title(quests));
		}

		[Fact]
		public void CorePanelPricesTheNextUpgradeAsksToBuyWhatIsMissingAndStaysShownWithNothingToUnlock()
		{
			Game.StartToGameScene();
			var mothership = Game.Resolve<MothershipModel>();
			var show = Game.Resolve<ShowMothershipCategoryStuctureInfoPanelContentCommand>();

			// A hand-built idle level 2 entry with template 10 is shown first; its sub-structures
			// holder must not be active.
			show.Fire(new MothershipStructureLevelVO(10, 2, 0, MothershipStructureStatus.Idle) { StructureTemplate = mothership.GetStructure(10) });
			var content = Shown<MothershipCategoryStuctureInfoPanelContent>();
			Assert.Equal(new[] { "2" }, Texts(content, "levelLabel"));
			Assert.False(Shows(content, "subStructuresHolder"));

			// The live entry for 10 is then shown in the same content, which refreshes its price
			// and time labels.
			show.Fire(mothership.Get(10));
			// Resolving through Shown again waits 0.3 for that refresh before reading the labels.
			Assert.Equal(("800", "1h"), (Shown<MothershipCategoryStuctureInfoPanelContent>().priceUpgrade.label.text, Texts(content, "upgradeTimeLabel").Single()));
			// The player lacks the credits, so the upgrade asks to buy the 1,500 shortfall with
			// gems.
			content.UpgradeBuilding();
			Assert.Equal("You need 1,500 more credits. Buy them with gems?", Texts(Shown<ConvertResourcesSmallContent>(), "infosLabel").Single());
		}

		[Fact]
		public void LeagueInfoCratesCardsHideOnlyTheRaritiesTheCrateLacks()
		{
			Game.StartToGameScene();
			Game.Resolve<ShowPlanetListFullScreenCommand>().Fire();
			Shown<PlanetListFullscreenContent>().GetComponentInChildren<LeagueInfoItem>().ShowLeagueInfo();
			var panel = Find<LeagueInfoPanelContent>();
			// The panel fills its crate items later, so the test waits until three
			// CrateToolTypeItem are present.
			Assert.True(Game.RunUntil(() => panel.GetComponentsInChildren<CrateToolTypeItem>().Length == 3, 5));

			panel.GetComponentInChildren<CrateToolTypeItem>().DisplayText();

			Assert.True(panel.gameObject.activeInHierarchy);
			// Only the rare card label is active for this crate; epic and legendary labels are
			// hidden, so Texts finds none.
			Assert.Equal(new[] { "x6" }, Texts(panel, "rareCard"));
			Assert.Empty(Texts(panel, "epicCard").Concat(Texts(panel, "legendaryCard")));
		}

		[Fact]
		public void QuestsPanelAndTheDailyRewardsDueOnArrivalShowTheModelsProgress()
		{
			Game.StartToGameScene();
			var quests = Game.Resolve<QuestModel>().GetQuests();

			Find<HomePanel>().OpenQuestsPanel();

			var panel = Shown<QuestsPanelContent>();
			Assert.Equal("RC_GENERAL_BUTTON_021".ToLocalizedString(), Title(panel));
			Assert.Equal(quests.Select(q => q.Name.ToLocalizedString()), Texts(panel, "titleLabel"));
			Assert.Equal(quests.Select(q => q.ProgressValue + "/" + q.TargetValue), Texts(panel, "progressLabel"));

			var player = Game.Resolve<PlayerModel>();
			// Setting the next daily reward time to the server's current time makes it due, and
			// OnMapReady is the arrival step that shows it.
			player.NextDailyRewardAvailableTime = Game.Resolve<ServerModel>().UTCTime.Value;
			Find<GameSceneMediator>().OnMapReady();

			var daily = Shown<DailyRewardsPanelContent>();
			Assert.Equal("RC_GENERAL_PANEL_339".ToLocalizedString(), Title(daily));
			// The day text numbers the day after those claimed so far, DailyRewardCount + 1.
			Assert.Contains(L("RC_GENERAL_PANEL_345", player.DailyRewardCount + 1), Texts(daily, "dayText"));
		}

		[Fact]
		public void FirstTimeOfferShowsTheOfferOfTheShopData()
		{
			Game.StartToGameScene();

			Find<HomePanel>().OpenFirstTimeOffer();

			var content = Shown<FirstTimeOfferPanelContent>();
			Assert.Equal("RC_GENERAL_PANEL_349".ToLocalizedString(), Title(content));
			var data = Game.Resolve<GameDataModel>();
			// Single also asserts the shop data holds exactly one first-time offer pack.
			var crate = data.CrateModel.Get(data.ShopData.Packs.Single(p => p.PurchaseType == PurchaseType.FirstTimeOffer).CrateId);
			// The cards label joins "x", the crate's total tokens and the localized name of rarity
			// 3.
			Assert.Equal(new[] { "x" + crate.TotalTokens + " " + data.RarityModel.Get(3).Name.ToLocalizedString() }, Texts(content, "cardsLabel"));
			Assert.Equal(new[] { crate.SC1Reward[0].ToFormattedPrice() }, Texts(content, "sc1Label"));
		}

		[Fact]
		public void LeaderboardShowsThePlayersLeague()
		{
			Game.StartToGameScene();
			var league = Game.Resolve<GameDataModel>().LeagueModel.Get(Game.Resolve<PlayerModel>().CurrentLeague);

			Game.Resolve<ShowLeaderboardPanelCommand>().Fire();

			var content = Shown<LeaderboardPanelContent>();
			Assert.Equal(new[] { league.DisplayName.ToLocalizedString() }, Texts(content, "leagueNameLabel"));
			Assert.Equal(new[] { league.SortOrder.ToString() }, Texts(content, "leagueOrderLabel"));
		}

		[Fact]
		public void SeasonEndPopupShowsTheLeagueAndNoRewardWhenNoneIsPending()
		{
			Game.StartToGameScene();
			var player = Game.Resolve<PlayerModel>();
			var league = Game.Resolve<GameDataModel>().LeagueModel.Get(player.CurrentLeague);

			Game.Resolve<ShowSeasonEndSmallContentCommand>().Fire();

			var content = Shown<SeasonEndSmallContent>();
			Assert.Equal("RC_GENERAL_PANEL_150".ToLocalizedString(), Title(content));
			Assert.Equal(new[] { league.DisplayName.ToLocalizedString() }, Texts(content, "leagueNameLabel"));
			Assert.Equal(new[] { "RC_GENERAL_PANEL_286".ToLocalizedString() }, Texts(content, "rewardLabel"));
			Assert.Equal(new[] { "RC_GENERAL_BUTTON_016".ToLocalizedString() }, Texts(content, "buttonLabel"));
		}

		[Fact]
		public void ArrivingAtACycleEndPlaysTheSeasonEndSceneWhoseContinueReturnsToTheGame()
		{
			Game.StartToGameScene();

			// With EndCycle set, arriving on the map loads the SeasonEnd scene.
			Game.Resolve<MapModel>().EndCycle = true;
			Find<GameSceneMediator>().OnMapReady();

			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "SeasonEnd", 10f));
			var content = Find<SeasonEndFullscreenContent>();
			// The continue button turns active only once the season data has reloaded, and the
			// spinner is hidden by then.
			Assert.True(Game.RunUntil(() => content.transform.Find("continueButton").gameObject.activeSelf, 10f), "the season data did not reload");
			Assert.False(content.transform.Find("loadingSpinner").gameObject.activeSelf);
			content.OnContinueClick();
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Game", 10f));
		}

		[Fact]
		public void AfterTheSeasonEndsLastWeeksStandingsLeadToItsReward()
		{
			Game.StartToGameScene("server-season-end");
			// Pausing and resuming the host is what makes the game sync with the server on return.
			UnityHost.Pause(true);
			UnityHost.Pause(false); // back in the game, the server's sync answers that the season has ended
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "SeasonEnd", 10f));
			var seasonEnd = Find<SeasonEndFullscreenContent>();
			Assert.True(Game.RunUntil(() => seasonEnd.transform.Find("continueButton").gameObject.activeSelf, 10f));
			seasonEnd.OnContinueClick();
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Game", 10f));
			// The extra second lets last week's leaderboard open after the scene change.
			UnityHost.Run(1f);

			var lastWeek = Shown<LastWeekLeaderboardPanelContent>();
			// Empty name labels are dropped before comparing the three ranked players.
			Assert.Equal(new[] { "Commander", "Ace", "Rookie" }, Texts(lastWeek, "playerNameLabel").Where(n => n != "").ToArray());
			// Next leads from the standings to the season-end popup, whose claim opens the reward
			// crate and sets PendingLeagueReward to -1.
			lastWeek.Next();
			Shown<SeasonEndSmallContent>().OnClaimReward();

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5f));
			Assert.Equal(-1, Game.Resolve<PlayerModel>().PendingLeagueReward);
		}

		[Fact]
		public void BackOnTheMapTheJustUnlockedHeroesShowOneAfterTheOther()
		{
			Game.StartToGameScene("server-season-end");
			var heroes = Game.Resolve<HeroModel>();
			// -1 is the value left after a claim, so no league reward is pending here.
			Game.Resolve<PlayerModel>().PendingLeagueReward = -1;
			Game.Resolve<ClaimEndSeasonRewardCommand>().Fire(new ClaimEndSeasonRewardRequestVO()); // its crate unlocks heroes 2 and 3
			// Hero 3 reaching level 1 shows the crate's unlocks were applied.
			Assert.True(Game.RunUntil(() => heroes.GetUserHeroVO(3).Level == 1, 5f));

			Find<GameSceneMediator>().OnMapReady();

			var content = Shown<HeroUnlockFullscreenContent>();
			Assert.Equal(new[] { heroes.Get(2).UnlockText.ToLocalizedString() }, Texts(content, "Label"));
			// Closing the first unlock brings the second hero's text into the same content object;
			// the second Close leaves none, so after 0.3 the content is inactive.
			content.Close();
			Assert.Equal(new[] { heroes.Get(3).UnlockText.ToLocalizedString() }, Texts(Shown<HeroUnlockFullscreenContent>(), "Label"));
			content.Close();
			UnityHost.Run(0.3f);
			Assert.False(content.gameObject.activeInHierarchy);
		}

		[Fact]
		public void ServersShowPopupMessageOpensTheStartSeasonPopup()
		{
			Game.StartToGameScene();
			var message = new Zendenor.DataObject();
			// The popup kind travels as an int under the "PopupType" key of the server message.
			message.AddInt("PopupType", (int)PopupType.StartSeason);

			Game.Resolve<ServerSignal.ServerMessageSignal>().Fire(ServiceMessageType.ShowPopup, message);

			UnityHost.Run(0.3f);
			var content = Find<StartSeasonSmallContent>();
			Assert.True(content != null && content.gameObject.activeInHierarchy);
			// The expected text is formatted from the season's remaining time as read at the
			// check.
			Assert.Equal(new[] { L("RC_GENERAL_PANEL_067", Game.Resolve<ServerModel>().SeasonRemainingTime.Value.ToTimeString(false)) },
				content.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
		}

		[Fact]
		public void DestroyBuildingAsksAboutTheSlotsBuilding()
		{
			Game.StartToGameScene();
			var slot = Find<BuildingSlot>();

			// The popup asks about the building the slot holds, naming it in the title.
			Game.Resolve<ShowDestroyBuildingSmallContentCommand>().Fire(slot);

			var content = Shown<DestroyBuildingSmallContent>();
			Assert.Equal(L("RC_GENERAL_PANEL_084", slot.BuildingVO.Name.ToLocalizedString()), Title(content));
		}

		[Fact]
		public void BattleLogButtonShowsTheServersReports()
		{
			Game.StartToGameScene();
			// An empty report list is queued; opening the log also resets the new reports counter
			// to 0.
			Game.Reply("GetBattleReports", "{\"scriptData\":{\"Success\":true,\"Data\":{\"BattleReports\":[]}}}");

			Find<HomePanel>().OpenLog();

			var content = Shown<BattleReportsPanelContent>();
			Assert.Equal("RC_GENERAL_PANEL_056".ToLocalizedString(), Title(content));
			Assert.Equal(0, Game.Resolve<PlayerModel>().NewBattleReports.Value);
		}

		[Fact]
		public void BattleLogShowsTheNewLostDefenseAndTheLootAndRevengeFightsTheAttacker()
		{
			Game.StartToGameScene();
			// Each subscription records what a command or signal received: the destroyed-colony
			// call count, the revenge report id given to FindBattleCommand and the found battle's
			// defender.
			int destroyed = 0;
			var colony = Game.Resolve<ShowDestroyedColonyCommand>();
			colony += () => destroyed++;
			string revenge = null, defender = null;
			var find = Game.Resolve<FindBattleCommand>();
			find += request => revenge = request.RevengeReportId;
			var found = Game.Resolve<BattleSignal.FindBattleSignal>();
			found += battle => defender = battle.DefenderName;

			Find<HomePanel>().OpenLog();

			var content = Shown<BattleReportsPanelContent>();
			// Opening the log shows the lost defense's destroyed colony exactly once.
			Assert.Equal(1, destroyed);
			Assert.Equal(new[] { "Marauder", "Raider" }, Texts(content, "enemyNameLabel"));
			// Losses are read per BattleReportRewardItem in hierarchy order across both reports.
			Assert.Equal(new[] { "-40", "-10", "-120", "-30" }, content.GetComponentsInChildren<BattleReportRewardItem>().Select(r => r.Price.text));
			// The second report's revenge asks for shield confirmation first; OK starts a battle
			// for report2 against Raider in the Combat scene.
			content.GetComponentsInChildren<BattleReportListItem>()[1].revengeButton.onClick.Invoke();
			Shown<ShieldWarningSmallContent>().OnOkClick();
			Assert.True(Game.RunUntil(() => defender != null, 10f));
			Assert.Equal(("report2", "Raider", "Combat"), (revenge, defender, SceneManager.GetActiveScene().name));
		}

		[Fact]
		public void RevengeOfARevengedReportSaysItIsDone()
		{
			Game.StartToGameScene();
			var messages = Messages();
			Find<HomePanel>().OpenLog();

			// The first report is already revenged, so its revenge button only shows a message.
			Shown<BattleReportsPanelContent>().GetComponentInChildren<BattleReportListItem>().revengeButton.onClick.Invoke();

			Assert.Equal(new[] { "RC_NEGATIVE_ALERT_036".ToLocalizedString() }, messages);
		}

		[Fact]
		public void ShopPacksShowTheirGems()
		{
			Game.StartToGameScene();

			Find<BottomPanelController>().ChangeTab(TabName.Shop);

			// Only Normal packs get gem labels, each showing its Premium reward formatted as a
			// price.
			var packs = Game.Resolve<GameDataModel>().ShopData.Packs.Where(p => p.PurchaseType == PurchaseType.Normal);
			Assert.Equal(packs.Select(p => p.Reward.Get(ResourceType.Premium).ToFormattedPrice()), Texts(Find<ShopPanel>(), "amountLabel"));
		}

		[Fact]
		public void HudHeaderShowsThePlayerAndTheShopsFreeCrateOfferOpensOnceThenCoolsDown()
		{
			Game.StartToGameScene();
			var messages = Messages();
			Assert.Equal(new[] { Game.Resolve<PlayerModel>().UserName.Value }, Texts(Find<PlayerInfosView>(), "playerNameLabel"));
			Find<BottomPanelController>().ChangeTab(TabName.Shop);
			// The first offer item in the shop is the free crate offer.
			var free = Find<ShopPanel>().GetComponentsInChildren<OfferInfosItem>()[0];

			free.OnClick();
			Shown<CrateInfosSmallContent>().OnOpen();

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			// After the crate opens, a second click within the cooldown only shows the cooldown
			// message.
			UnityHost.Run(1f);
			free.OnClick();
			Assert.Equal(new[] { "RC_NEGATIVE_ALERT_030".ToLocalizedString() }, messages);
		}

		[Fact]
		public void AdsOfferPlaysThePreloadedAdAndGivesItsCrate()
		{
			Game.StartToGameScene();
			Commands.Reply("crates", "GetAdsReward");
			// Zero makes the ads crate available at once.
			Game.Resolve<PlayerModel>().NextAdsCrateAvailability.Value = 0;
			Find<BottomPanelController>().ChangeTab(TabName.Shop);
			UnityHost.Run(1f); // the offer's clock

			// The second offer item is the ads crate offer.
			Find<ShopPanel>().GetComponentsInChildren<OfferInfosItem>()[1].OnClick();
			Shown<CrateInfosSmallContent>().GetComponentsInChildren<UnityEngine.UI.Button>().Single(b => b.name == "button").onClick.Invoke(); // watch the ad
			Shown<CrateInfosSmallContent>().GetComponentsInChildren<UnityEngine.UI.Button>().Single(b => b.name == "button").onClick.Invoke(); // take its crate

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			Assert.Contains("RC_CRATE_002_NAME".ToLocalizedString(), Commands.OpenedCrate());
		}

		[Fact]
		public void CrateSlotEmptiedByOpeningItsReadyCrateShowsOnlyEmpty()
		{
			Game.StartToGameScene();
			var slots = Find<HomePanel>().GetComponentsInChildren<RewardListItem>();
			// At start the first slot holds a ready crate and the second one that is opening.
			Assert.Equal(new[] { true, false, false, false }, slots.Select(s => Shows(s, "readyGroup")));
			Assert.Equal(new[] { false, true, false, false }, slots.Select(s => Shows(s, "openingGroup")));

			slots[0].OnClick();

			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			// Opening the ready crate leaves that slot with only its empty group active.
			Assert.Equal((true, false, false), (Shows(slots[0], "emptyGroup"), Shows(slots[0], "readyGroup"), Shows(slots[0], "crateGroup")));
		}

		// the messages shown from now on
		static System.Collections.Generic.List<string> Messages()
		{
			var shown = new System.Collections.Generic.List<string>();
			var display = Game.Resolve<UISignal.DisplayMessageSignal>();
			// The list fills as messages are shown after this call, so callers subscribe before
			// the action they check.
			display += (text, type) => shown.Add(text);
			return shown;
		}

		/// <summary>
		/// GetComponentsInChildren skips inactive objects, so a group that exists but is hidden
		/// counts as not shown.
		/// </summary>
		static bool Shows(Component item, string group) => item.GetComponentsInChildren<Transform>().Any(t => t.name == group);

		[Fact]
		public void ShieldWarningShowsTheRemainingShieldAndRunsTheConfirmedAction()
		{
			Game.StartToGameScene();
			bool confirmed = false;

			// 3600 is the remaining shield the description formats with ToTimeString.
			Game.Resolve<ShowShieldWarningSmallCommand>().Fire(() => confirmed = true, 3600);

			var content = Shown<ShieldWarningSmallContent>();
			Assert.Equal("RC_GENERAL_PANEL_178".ToLocalizedString(), Title(content));
			Assert.Equal(new[] { L("RC_GENERAL_PANEL_179", 3600.ToTimeString(false)) }, Texts(content, "descriptionText"));
			content.OnOkClick();
			Assert.True(confirmed);
		}

		[Fact]
		public void ShowReplacesAPopupsContentAndAddContentStacksUntilTheCloseButtonUnstacks()
		{
			Game.StartToGameScene();
			var home = Find<HomePanel>();
			home.OpenQuestsPanel();
			var quests = Shown<QuestsPanelContent>();

			// Show replaces: opening settings deactivates the quests content.
			home.OpenSettings();

			var settings = Shown<SettingsPanelContent>();
			Assert.False(quests.gameObject.activeInHierarchy);
			var popup = settings.GetComponentInParent<BasePopup>();
			// Credits are added on top of settings in the same popup, deactivating settings.
			settings.ShowCredits();
			var credits = Shown<CreditsPanelContent>();
			Assert.False(settings.gameObject.activeInHierarchy);

			// Each close click unstacks one content; the second closes the popup, and after 0.2
			// the manager reports nothing open.
			popup.OnCloseButtonClick();
			Assert.True(settings.gameObject.activeInHierarchy);
			Assert.False(credits.gameObject.activeInHierarchy);
			Assert.Equal("RC_GENERAL_PANEL_186".ToLocalizedString(), Title(settings));

			popup.OnCloseButtonClick();
			UnityHost.Run(0.2f);
			Assert.False(popup.IsOpen);
			Assert.False(Game.Resolve<PopupManager>().IsOpen);
		}

		[Fact]
		public void BackButtonClosesOnlyClosablePopupsAndHidePopupSignalHidesByType()
		{
			Game.StartToGameScene();
			var manager = Game.Resolve<PopupManager>();
			Game.Resolve<ShowSeasonEndSmallContentCommand>().Fire();
			Game.Resolve<ShowHeroUnlockedFullscreenCommand>().Fire(Game.Resolve<HeroModel>().Get(1));
			Find<HomePanel>().OpenSettings();
			var seasonEnd = Shown<SeasonEndSmallContent>();
			var heroUnlock = Shown<HeroUnlockFullscreenContent>();
			var settings = Shown<SettingsPanelContent>();

			// Escape closes only the settings panel; the season-end and hero-unlock popups stay
			// open.
			UnityHost.Press(KeyCode.Escape);
			UnityHost.Run(0.2f);

			Assert.False(settings.gameObject.activeInHierarchy);
			Assert.True(seasonEnd.gameObject.activeInHierarchy && heroUnlock.gameObject.activeInHierarchy);

			// Popup.Small hides just the small popup, while Popup.None hides the rest and closes
			// the manager.
			Game.Resolve<UISignal.HidePopupSignal>().Fire(Popup.Small);
			Assert.False(seasonEnd.gameObject.activeInHierarchy);
			Assert.True(heroUnlock.gameObject.activeInHierarchy && manager.IsOpen);

			Game.Resolve<UISignal.HidePopupSignal>().Fire(Popup.None);
			Assert.False(heroUnlock.gameObject.activeInHierarchy || manager.IsOpen);
		}

		[Fact]
		public void TappingTwoStructuresOpensEachOnesContextMenu()
		{
			Game.StartToGameScene();
			var placed = Game.Resolve<MothershipModel>().GetOrderedMothershipStructures().Where(s => s.AssetResourceId != -1).ToArray();
			var camera = Find<CameraController>(); // the Home tab's, the one active

			// Each click hits an anchor's world position and opens a context menu titled with that
			// structure's localized name and level 1.
			foreach (var (anchor, structure) in new[] { (0, placed[0]), (1, placed[1]) })
			{
				camera.ClickOnTheMap(Find<MothershipComponent>().StructuresContainer.GetChild(anchor).position);
				UnityHost.Run(0.3f);
				Assert.Equal(L(structure.Name) + " " + L("RC_GENERAL_UI_002", 1), Texts(Find<ContextMenu>(), "TitleLabel").Single());
			}
		}

		[Fact]
		public void ARefusedNameShowsTheGamesMessage()
		{
			Game.StartToGameScene();
			Game.Resolve<ShowPlayerRenameCommand>().Fire();
			// "ab" is expected to be shorter than PlayerNameMinLength, so validation shows the
			// minimum length message.
			Shown<PlayerRenameFullScreenContent>().OnValidateInput("ab");
			UnityHost.Run(0.3f);

			Assert.Equal(L("RC_NEGATIVE_ALERT_047", Game.Resolve<GameDataModel>().GameConfigs.PlayerNameMinLength), Texts(Find<SystemMessage>(), "messageLabel").Single());
		}

		[Fact]
		public void SelectBattleListsTheCampaignMissionsRefusesALockedOneAndItsCrownChestsClaimTheirChest()
		{
			// Starts against the veteran server data and waits for the Game scene itself.
			Game.Start(server: "server-veteran");
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Game"));
			Game.Resolve<PlayerModel>().Crowns.Value = 4;
			var shown = new System.Collections.Generic.List<string>();
			var display = Game.Resolve<UISignal.DisplayMessageSignal>();
			display += (text, type) => shown.Add(text);
			Find<HomePanel>().StartBattle();

			var content = Shown<SelectBattleFullscreenContent>();
			var missions = content.GetComponentsInChildren<PVEMissionItem>();
			// Missions are listed in the order 1, 3, 2, 4 with 3, 0, 1 and 0 won stars, and the
			// fourth is locked.
			Assert.Equal(new[] { 1, 3, 2, 4 }, missions.Select(m => m.VO.Id));
			Assert.Equal(new[] { 3, 0, 1, 0 }, missions.Select(WonStars));
			Assert.Equal(new[] { "4/10", "2/10", "0/10" }, Texts(content, "crateProgressLabel"));
			missions[3].OnMissionClick();
			Assert.Equal(new[] { "RC_NEGATIVE_ALERT_022".ToLocalizedString() }, shown);
			missions[0].OnMissionClick();
			Assert.Equal(new[] { "150" }, Texts(Shown<PVEMissionPanelContent>(), "SC1LootLabel"));
			Assert.Equal(3, WonStars(Find<PVEMissionPanelContent>()));

			var crownChest = content.GetComponentInChildren<CrownCrateButtonComponent>();
			// With too few crowns the chest only shows a message; at 10 crowns it opens its crate.
			crownChest.OpenCrateButtonClicked();
			Assert.Equal("RC_NEGATIVE_ALERT_029".ToLocalizedString(), shown[1]);
			Game.Resolve<PlayerModel>().Crowns.Value = 10;
			crownChest.OpenCrateButtonClicked();
			Assert.True(Game.RunUntil(() => Commands.OpenedCrate() != null, 5));
			// Once the crate opens, every mission item is inactive.
			Assert.All(missions, m => Assert.False(m.gameObject.activeSelf));
		}
	}
}
