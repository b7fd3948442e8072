/*
 * Plays tutorial flows through the Game harness, reading the open tutorial popup's text and
 * driving it with DismissTutorial and OnValidateInput. The server-ftue profile covers a new
 * player's welcome, naming and move to the Combat scene. A canned GetMothershipData reply with an
 * FTUE message covers a season-end step. A PVP battle checks the tutorial signals raised by
 * damage, and the Index values passed to UpdateUserFTUECommand are recorded and compared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zendenor;

namespace BriroTia.Tests
{
	public class TutorialTests
	{
		// The text of the tutorial popup's open layout.
		static string Shown() => Game.Resolve<TutorialPopupManager>().GetComponentsInChildren<TutorialLayoutView>().FirstOrDefault()?.Text.text;

		/// <summary>
		/// Steps the game until the named scene is active, within RunUntil's default time limit.
		/// </summary>
		static bool InScene(string name) => Game.RunUntil(() => SceneManager.GetActiveScene().name == name);

		[Fact]
		public void ANewPlayerIsWelcomedNamedSavedAndSentToTheTutorialBattle()
		{
			Game.Start(server: "server-ftue");
			var saved = new List<int>();
			var messages = new List<string>();
			Assert.True(InScene("Game"));
			var updateUserFTUECommand = Game.Resolve<UpdateUserFTUECommand>();
			updateUserFTUECommand += r => saved.Add(r.Index);
			var displayMessageSignal = Game.Resolve<UISignal.DisplayMessageSignal>();
			displayMessageSignal += (m, t) => messages.Add(m);
			var popup = Game.Resolve<TutorialPopupManager>();
			Assert.True(Game.RunUntil(() => Shown() == "Welcome, Commander! Your colony needs you."));

			popup.DismissTutorial();
			Assert.Equal("What shall we call you, Commander?", Shown());
			// A two-letter name is rejected with a message and the naming step stays; a
			// four-letter name is accepted.
			popup.OnValidateInput("Al");
			Assert.Equal(new[] { "Your name must have at least 3 characters." }, messages);
			popup.OnValidateInput("Rook");

			Assert.True(Game.RunUntil(() => Shown() == "Pirates hold a base nearby. Let's strike back!"));
			// Accepting the name saves index 3 once and applies the name to PlayerModel.
			Assert.Equal(new[] { 3 }, saved);
			Assert.Equal("Rook", Game.Resolve<PlayerModel>().UserName.Value);
			popup.DismissTutorial();
			Assert.True(InScene("Combat"));
			Assert.True(Game.RunUntil(() => Shown() == "Your hero has landed. Lead the attack!"));
		}

		[Fact]
		public void AFakeCycleEndSavesGoesThroughTheSeasonEndAndEndsTheTutorial()
		{
			Game.Start();
			// An FTUE of four steps sent as a Type 7 message in the mothership reply, with a
			// single structure.
			Game.Reply("GetMothershipData", "{\"scriptData\":{\"Success\":true,\"Data\":{\"Messages\":[{\"Type\":7,\"Data\":{\"FTUE\":{\"Id\":\"T\",\"Steps\":["
				+ "{\"Trigger\":1,\"Action\":11},{\"Trigger\":16,\"Action\":1,\"Text\":\"RC_FTUE_008\"},{\"Trigger\":16,\"Action\":16},{\"Trigger\":1,\"Action\":1,\"Text\":\"RC_FTUE_010\"}]}}}],"
				+ "\"Mothership\":{\"Structures\":[{\"TemplateId\":10,\"Level\":1}]}}}}");
			var saved = new List<int>();
			bool complete = false;
			Assert.True(InScene("Game"));
			var updateUserFTUECommand = Game.Resolve<UpdateUserFTUECommand>();
			updateUserFTUECommand += r => saved.Add(r.Index);
			var onTutorialComplete = Game.Resolve<TutorialSignal.OnTutorialComplete>();
			onTutorialComplete += () => complete = true;
			Assert.True(Game.RunUntil(() => Shown() != null));
			Game.Resolve<TutorialPopupManager>().DismissTutorial();

			Assert.True(InScene("SeasonEnd"));
			// Dismissing the first text saves index 3 and leads to the SeasonEnd scene.
			Assert.Equal(new[] { 3 }, saved);
			var seasonEnd = Object.FindObjectOfType<SeasonEndFullscreenContent>();
			// Continue is pressed only after the loadingSpinner child has gone inactive.
			Assert.True(Game.RunUntil(() => !seasonEnd.transform.Find("loadingSpinner").gameObject.activeSelf));
			seasonEnd.OnContinueClick();

			Assert.True(InScene("Game"));
			Assert.True(Game.RunUntil(() => Shown() == "A new season begins. Good luck, Commander!"));
			// OnTutorialComplete has fired by the time the new season text shows; dismissing that
			// text closes the popup and ends the tutorial.
			Assert.True(complete);
			Game.Resolve<TutorialPopupManager>().DismissTutorial();
			Assert.Null(Shown());
			Assert.False(Game.Resolve<TutorialManager>().IsTutorialInProgress());
		}

		[Fact]
		public void ABattleTellsTheTutorialOfTheHerosDamageAndOfABuildingAttackedAndDestroyed()
		{
			Game.StartToGameScene();
			Game.Resolve<BattleModel>().BattleMode = BattleMode.PVP;
			Game.Resolve<LoadBattleSceneCommand>().Fire(new Ref<bool>(false));
			// Loading the battle scene is given up to 30 seconds.
			Assert.True(Game.RunUntil(() => BattleMediator.Instance != null && BattleMediator.Instance.IsGameRunning, 30f));
			var told = new List<string>();
			var onHeroTakeDamage = Game.Resolve<TutorialSignal.OnHeroTakeDamage>();
			onHeroTakeDamage += () => told.Add("hero");
			var attackTargetSignal = Game.Resolve<TutorialSignal.AttackTargetSignal>();
			attackTargetSignal += id => told.Add("attacked " + (int)id);
			var destroyTargetSignal = Game.Resolve<TutorialSignal.DestroyTargetSignal>();
			destroyTargetSignal += id => told.Add("destroyed " + (int)id);
			var hit = new GameObject("hit").AddComponent<OffensiveComponent>();
			// A large negative amount at index 0; this one component is the source of both hits.
			hit.SetAmount(0, -1e6f);
			// The first building that is not the main building.
			var building = BattleMediator.Instance.Buildings.First(b => b.BuildingVO.Type != BuildingType.MainBuilding);

			// The hero's hit passes 1e-6 as a second argument; the building's hit uses the
			// one-argument call.
			BattleMediator.Instance.HeroesController.Units[0].GetComponent<IDefensiveComponent>().Receive(hit, 1e-6f);
			building.GetComponent<IDefensiveComponent>().Receive(hit);

			// The three signals must fire in this order, with the building id cast from each
			// signal's value.
			Assert.Equal(new[] { "hero", "attacked " + building.BuildingVO.Id, "destroyed " + building.BuildingVO.Id }, told);
		}
	}
}
