/*
 * Exercises battle code at two levels through a Game harness whose Start or StartToGameScene call
 * has to come before anything else. Scene tests enter a PvP fight through EnterCombat, then run
 * frames with Game.RunUntil until the mediator or the EndBattleCommand shows the expected outcome.
 * Component tests build bare GameObjects with the Body, Gun, Detector and AttackGraph builders,
 * then step the frame clock with UnityHost.Frame or UnityHost.Run. Each component test reads
 * health, targets and events at set times, so the expected values follow from ranges, rates and
 * delays.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using Zendenor.Heimdall;

namespace BriroTia.Tests
{
	public class BattleTests
	{
		// The game scene's way into a PvP battle: the load command loads Combat, whose mediator finds the battle.
		static BattleMediator EnterCombat(string server = "server")
		{
			// Every later step needs the Game scene, so a failed load stops here with a message
			// instead of a null mediator further down.
			Game.Start(server: server);
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Game"), "the Game scene did not load");
			var battle = Game.Resolve<BattleModel>();
			// Both battle settings are written before the command fires, so the Combat scene loads
			// a PvP fight rather than a PvE level.
			battle.RequestedPVE = -1;
			battle.BattleMode = BattleMode.PVP;
			Game.Resolve<LoadBattleSceneCommand>().Fire(new Ref<bool>(false));
			// The mediator can be created after the scene becomes active, so the wait also checks
			// Instance; otherwise the method could return null.
			Assert.True(Game.RunUntil(() => SceneManager.GetActiveScene().name == "Combat" && BattleMediator.Instance != null), "the Combat scene did not load");
			return BattleMediator.Instance;
		}

		[Fact]
		public void ABattleFoundFromTheGameScenePlaysWithAutoplayToItsEndAndShowsTheResult()
		{
			var mediator = EnterCombat();
			EndBattleRequestVO sent = null;
			var endBattle = Game.Resolve<EndBattleCommand>();
			// The handler is added before any frames run, so a request sent as soon as the battle
			// ends is still captured in sent.
			endBattle += r => sent = r;
			Assert.True(Game.RunUntil(() => mediator.IsGameRunning, 20f), "the battle did not start");
			Assert.Equal("Raider", mediator.BattleVO.DefenderName);
			Assert.Equal(3, mediator.Buildings.Count());
			Game.Resolve<BattleSignal.UpdateAutoPlaySignal>().Fire();
			Assert.True(mediator.AutoPlayActivated);

			Assert.True(Game.RunUntil(() => sent != null, 70f), "the battle did not end");
			// The outcome is read from the main building's health: a victory is expected only when
			// that health is at or below zero; otherwise the end must be TimeOut or Death.
			bool mainDestroyed = mediator.MainBuilding.GetComponent<IDefensiveComponent>().Amount <= 0;
			Assert.Equal(mainDestroyed, sent.Victory);
			Assert.Contains(mediator.endGameType, mainDestroyed ? new[] { EndGameType.Victory } : new[] { EndGameType.TimeOut, EndGameType.Death });
			Assert.Equal(mediator.DestroyedBuildingPercent, sent.PercentageDestroyed);
			// The result popup may appear after the request is sent, so its active state is polled
			// for up to five seconds.
			Assert.True(Game.RunUntil(() => Object.FindObjectOfType<BattleResultFullscreenContent>()?.gameObject.activeInHierarchy == true, 5f), "no result popup");
		}

		[Fact]
		public void ATapOnABuildingMakesItTheSelectedHerosTargetAndItIsAttacked()
		{
			var mediator = EnterCombat();
			// The tap below needs map clicks unlocked and a unit on the field; starting the battle
			// alone is not waited on.
			Assert.True(Game.RunUntil(() => mediator.IsGameRunning && !mediator.LockMapClick && Object.FindObjectOfType<UnitAI>() != null, 20f), "the battle did not start");
			Object.FindObjectsOfType<HeroButton>()[1].OnClick();
			var hero = Game.Resolve<HeroesController>().SelectedHero;
			// OrderBy sorts by ascending distance, so Last gives the building farthest from the
			// selected hero.
			var building = mediator.Buildings.Select(b => b.GetComponent<IDefensiveComponent>()).OrderBy(d => Vector3.Distance(d.gameObject.transform.position, hero.transform.position)).Last();
			float health = building.Amount;

			Object.FindObjectOfType<CameraController>().ClickOnTheMap(building.gameObject.transform.position);

			// The click sets the target at once, so it is checked before any frame runs.
			Assert.Same(building, hero.CurrentTarget);
			Assert.True(Game.RunUntil(() => building.Amount < health, 30f), "the tapped building was not attacked");
		}

		[Fact]
		public void AWeakBaseIsDestroyedByAutoplayAndTheEndBattleRequestCarriesTheStarsTheFightGave()
		{
			var mediator = EnterCombat("server-veteran");
			EndBattleRequestVO sent = null;
			var endBattle = Game.Resolve<EndBattleCommand>();
			endBattle += r => sent = r;
			Assert.True(Game.RunUntil(() => mediator.IsGameRunning && Object.FindObjectOfType<UnitAI>() != null, 20f), "the battle did not start");
			// The unique skill button creates an AOESkillComponent right away, and the following
			// assert checks for it with no wait.
			Object.FindObjectOfType<BattleHudMediator>().uniqueSkillButton.OnClick();
			Assert.NotNull(Object.FindObjectOfType<AOESkillComponent>());
			Game.Resolve<BattleSignal.UpdateAutoPlaySignal>().Fire();
			Assert.True(Game.RunUntil(() => Object.FindObjectOfType<OverTimeDamageSkill>() != null, 20f), "the heroes' passive skill did not act");

			Assert.True(Game.RunUntil(() => sent != null, 180f), "the battle did not end");
			Assert.Empty(mediator.Buildings);
			// PercentageDestroyed of 1f means every building was destroyed, which matches the
			// empty Buildings list checked just above.
			Assert.Equal((true, 3, 1f, EndGameType.Victory), (sent.Victory, sent.Stars, sent.PercentageDestroyed, mediator.endGameType));
		}

		// A body of the battle: a detectable with its tags and a health of 100.
		static DefensiveComponent Body(string name, Vector3 position, string tag)
		{
			// Builds a bare target: the detectable lets detectors see it, the defensive component
			// lets guns damage it, and both carry the same tag so filters accept or reject it as
			// one.
			var go = new GameObject(name);
			go.transform.position = position;
			go.AddComponent<SphereDetectableComponent>().TagList.AddTagByName(tag);
			var health = go.AddComponent<DefensiveComponent>();
			health.TagList.AddTagByName(tag);
			health.MaximumAmount = health.Amount = 100f;
			return health;
		}

		static OffensiveComponent Gun(GameObject go, float amount, float rate, float delay)
		{
			// Negative amounts deal damage. With rate 1 and delay 0.5, hits land at 0.5 s, 1.5 s
			// and 2.5 s, as the emission test relies on.
			var gun = go.AddComponent<OffensiveComponent>();
			gun.SetAmount(0, amount);
			gun.Rate = rate;
			gun.Delay = delay;
			gun.Auto = true;
			// The gun only accepts Defender bodies, so Attacker bodies built by Body are never its
			// targets.
			gun.TagFilter.AddFilterByName("Defender");
			return gun;
		}

		static BriroTiaDetectionComponent Detector(GameObject go, float range)
		{
			var detector = go.AddComponent<BriroTiaDetectionComponent>();
			// Range 0 covers everything from zero up to the given distance, which the attack and
			// state machine tests use as the enemy range.
			detector.SetDetectionRange(0, new DetectionRange(0f, range));
			detector.TagFilter.AddFilterByName("Defender");
			return detector;
		}

		/// <summary>
		/// Names are sorted so assertions do not depend on the order in which the detector reports
		/// bodies.
		/// </summary>
		static IEnumerable<string> Names(IEnumerable<IDetectableComponent> found) => found.Select(d => d.gameObject.name).OrderBy(n => n);

		[Fact]
		public void ADetectorSortsTheBodiesWithItsTagsIntoItsRangesAndTellsWhoEntersAndLeaves()
		{
			Game.StartToGameScene();
			var tower = new GameObject("tower").AddComponent<SphereDetectorPhysics3DComponent>();
			tower.SetDetectionRange(0, new DetectionRange(0f, 5f));
			// Range 1 is a ring from 1 to 2. Near at surface distance 0.5 falls inside range 0
			// only, while mid at 1.5 falls inside both ranges.
			tower.SetDetectionRange(1, new DetectionRange(1f, 2f));
			tower.TagFilter.AddFilterByName("Attacker");
			var near = Body("near", new Vector3(1f, 0f, 0f), "Attacker");
			var mid = Body("mid", new Vector3(2f, 0f, 0f), "Attacker");
			var far = Body("far", new Vector3(5f, 0f, 0f), "Attacker");
			// Friend sits as close as near but carries the Defender tag, and away is 8.5 from the
			// surface, so neither appears in any range or event.
			Body("friend", new Vector3(1f, 0f, 0f), "Defender");
			Body("away", new Vector3(9f, 0f, 0f), "Attacker");
			var events = new List<string>();
			tower.OnDetectionRangeEnter += (s, e) => events.Add("+" + e.DetectableComponent.gameObject.name + e.DetectorRangeId);
			tower.OnDetectionRangeExit += (s, e) => events.Add("-" + e.DetectableComponent.gameObject.name + e.DetectorRangeId);
			UnityHost.Frame();

			// distances to the bodies' surfaces (radius 0.5): near 0.5, mid 1.5, far 4.5
			Assert.Equal(new[] { "far", "mid", "near" }, Names(tower.InRange(0)));
			Assert.Equal(new[] { "mid" }, Names(tower.InRange(1)));
			// Events are sorted because the order in which they fire is not asserted, only which
			// body entered which range.
			Assert.Equal(new[] { "+far0", "+mid0", "+mid1", "+near0" }, events.OrderBy(e => e));

			events.Clear();
			// Three ways of leaving are tested together. Far moves to a surface distance of 7.5,
			// mid's GameObject is deactivated, and near's detectable is switched off. Each one
			// raises an exit for every range it was in, so mid exits twice.
			far.transform.position = new Vector3(8f, 0f, 0f);
			mid.gameObject.SetActive(false);
			near.GetComponent<SphereDetectableComponent>().IsActive = false;
			UnityHost.Frame();
			Assert.Empty(tower.InRange(0));
			Assert.Equal(new[] { "-far0", "-mid0", "-mid1", "-near0" }, events.OrderBy(e => e));
		}

		[Fact]
		public void AnAttackKeepsToTheCurrentTargetInRangeElseTakesTheNearestAndPathsEndInRange()
		{
			Game.StartToGameScene();
			var hero = new GameObject("hero");
			var ai = hero.AddComponent<UnitAI>();
			var detector = Detector(hero, 5f);
			var gun = Gun(hero, -10f, 1f, 0f);
			var near = Body("near", new Vector3(2f, 0f, 0f), "Defender");
			var far = Body("far", new Vector3(0f, 0f, 4f), "Defender");
			var outside = Body("outside", new Vector3(0f, 0f, -9f), "Defender");
			UnityHost.Frame();
			var attack = new StartAttack();

			// Far, at surface distance 3.5, is inside the range of 5. It stays the target even
			// though near is closer.
			ai.SetCurrentTarget(far);
			attack.Act(hero);
			Assert.Same(far, gun.Target);
			Assert.True(gun.IsPlaying && far.IsTargeted);

			// Outside is 8.5 away and beyond range, so StartAttack falls back to the nearest body
			// in range. It also rewrites the AI's current target and clears far's targeted flag.
			ai.SetCurrentTarget(outside);
			attack.Act(hero);
			Assert.Same(near, gun.Target);
			Assert.Same(near, ai.CurrentTarget);
			Assert.False(far.IsTargeted);

			var paths = new PathfindingController();
			var target = paths.FindPathToClosestEnemy(new List<GameObject> { far.gameObject, outside.gameObject }, ai, 2f, out float length, out Vector3 point);
			Assert.Same(far, target);
			Assert.True(Vector3.Distance(new Vector3(0f, 0f, 2.2f), point) < 1e-4f);
			Assert.Equal(2.2f, length, 3);
			// Near is already within reach of 3, so no path is needed and the end point stays at
			// the hero's position, Vector3.zero.
			Assert.Same(near, paths.FindPathToClosestEnemy(new List<GameObject> { near.gameObject, far.gameObject }, ai, 3f, out length, out point));
			Assert.Equal(Vector3.zero, point);
		}

		[Fact]
		public void EmissionsDamageTheDefensiveComponentUntilItIsDestroyedOnce()
		{
			Game.StartToGameScene();
			var target = Body("target", Vector3.zero, "Defender");
			var shield = Body("shield", Vector3.zero, "Defender");
			// The invincible shield takes the same 40-point hits and must still read 100 at the
			// end.
			shield.Invincibility = true;
			int destroyed = 0;
			target.OnDestroyed += (s, e) => destroyed++;
			var gun = Gun(new GameObject("gun"), -40f, 1f, 0.5f);
			gun.Target = target;
			var shieldGun = Gun(new GameObject("shieldGun"), -40f, 1f, 0f);
			shieldGun.Target = shield;
			gun.Emit();
			shieldGun.Emit();

			// Traced hits at 0.5, 1.5 and 2.5 seconds: 100 at 0.4 s, 60 at 0.6 s and 20 at 1.6 s.
			// The third hit clamps health to 0 at 2.6 s.
			UnityHost.Run(0.4f);
			Assert.Equal(100f, target.Amount);
			UnityHost.Run(0.2f);
			Assert.Equal(60f, target.Amount);
			UnityHost.Run(1f);
			Assert.Equal(20f, target.Amount);
			Assert.Equal(0, destroyed);
			UnityHost.Run(1f);
			Assert.Equal(0f, target.Amount);
			Assert.Equal(1, destroyed);
			// Destruction clears the gun's target, and no further destruction event follows even
			// after another 1.5 seconds.
			Assert.Null(gun.Target);
			UnityHost.Run(1.5f);
			Assert.False(gun.IsPlaying);
			Assert.Equal(1, destroyed);
			Assert.Equal(100f, shield.Amount);
		}

		[Fact]
		public void AProjectileFliesToItsTargetAndHitsItOnArrival()
		{
			Game.StartToGameScene();
			var bullet = new GameObject("bullet");
			// The template sits far below the field so the clone fired by the gun can be told
			// apart from it.
			bullet.transform.position = new Vector3(0f, -50f, 0f);
			bullet.AddComponent<BaseProjectileComponent>();
			bullet.AddComponent<OffensiveComponent>();
			bullet.AddComponent<BaseMovementComponent>().Speed = 10f;
			var target = Body("target", new Vector3(0f, 0f, 5f), "Defender");
			var gun = Gun(new GameObject("gun"), -30f, 10f, 0f);
			gun.ProjectilePrefab = bullet;
			gun.ProjectilesCount = -1;
			gun.NumberOfProjectilesByEmission = 1;
			var hits = new List<IReceiverComponent>();
			gun.OnEmissionReceived += (s, e) => hits.Add(e.MainReceiver);
			gun.Target = target;
			gun.Emit();

			UnityHost.Run(0.3f);
			var flying = Object.FindObjectsOfType<BaseProjectileComponent>().Single(p => p.gameObject != bullet);
			// At speed 10, 0.3 seconds puts the clone near z = 3 on its 5-unit flight; the range
			// allows for frame steps.
			Assert.InRange(flying.transform.position.z, 1f, 4.5f);
			Assert.Same(gun, flying.Owner);
			Assert.Equal(100f, target.Amount);
			UnityHost.Run(0.4f);
			Assert.Equal(70f, target.Amount);
			Assert.Equal(new IReceiverComponent[] { target }, hits);
			// Unity's overloaded equality treats a destroyed object as null, so this checks that
			// the projectile removed itself on impact.
			Assert.True(flying == null);
		}

		[Fact]
		public void APrefabGivenAfterTheStartIsTheOneASkillOrAGunInstantiates()
		{
			Game.StartToGameScene();
			var bullet = new GameObject("bullet");
			bullet.AddComponent<BaseProjectileComponent>();
			bullet.AddComponent<OffensiveComponent>();
			bullet.AddComponent<BaseMovementComponent>();
			var skill = new GameObject("caster").AddComponent<SkillComponent>();
			var gun = Gun(new GameObject("gun"), -30f, 10f, 0f);
			// Running a tenth of a second first lets both components start before their prefabs
			// are assigned, which is the order under test.
			UnityHost.Run(0.1f);

			skill.SkillPrefab = bullet;
			Assert.True(skill.Apply());
			// Instantiate names a copy after its source with a "(Clone)" suffix, so the name shows
			// the prefab assigned later was used.
			Assert.Equal("bullet(Clone)", skill.CurrentSkill.name);
			gun.ProjectilePrefab = bullet;
			gun.ProjectilesCount = -1;
			gun.NumberOfProjectilesByEmission = 1;
			gun.Target = Body("target", new Vector3(0f, 0f, 5f), "Defender");
			gun.Emit();
			UnityHost.Run(0.1f);
			Assert.Contains(Object.FindObjectsOfType<BaseProjectileComponent>(), p => ReferenceEquals(p.Owner, gun));
		}

		[Fact]
		public void AnAreaSkillHitsTheEnemiesInItsRangeAndAHealingPassiveHealsItsHeroOnEachHit()
		{
			Game.StartToGameScene();
			var data = Game.Resolve<GameDataModel>();
			var hero = Body("hero", Vector3.zero, "Attacker");
			hero.Amount = 50f;
			var gun = Gun(hero.gameObject, -20f, 1f, 0f);

			var skill = new GameObject("skill");
			skill.AddComponent<OffensiveComponent>();
			skill.AddComponent<BriroTiaAOEEmitter>();
			skill.AddComponent<BriroTiaDetectionComponent>();
			skill.AddComponent<DefensiveComponent>();
			var aoe = skill.AddComponent<AOESkillComponent>();
			var skillVO = data.SkillModel.Get(3);
			aoe.Init(hero.transform, skillVO, skillVO.Levels[1]);
			var inside = Body("inside", new Vector3(4f, 0f, 0f), "Defender");
			var outside = Body("outside", new Vector3(9f, 0f, 0f), "Defender");
			var ally = Body("ally", new Vector3(1f, 0f, 0f), "Attacker");
			aoe.ActivateSkill();
			UnityHost.Run(0.2f);
			// Inside is hit, outside is beyond the area, and the ally carries the Attacker tag.
			// Only inside loses 20.
			Assert.Equal(new[] { 80f, 100f, 100f }, new[] { inside.Amount, outside.Amount, ally.Amount });

			var passive = new GameObject("passive");
			// The passive is parented under the hero's GameObject, which is the one that both
			// holds the gun and gets healed.
			passive.transform.SetParent(hero.transform);
			passive.AddComponent<OffensiveComponent>();
			var stats = new SkillStatsVO(0, 1f, 0, 0, -1, 0f, 0f, 0f, 0f, 0.1f, 0f, 0f, -1, 1);
			var passiveVO = new PassiveSkillsVO(9, "", "", -1, -1, new List<int>()) { Levels = new Dictionary<int, PassiveSkillsLevelVO> { { 1, new PassiveSkillsLevelVO(901, 9, 1, 0f, stats) } } };
			passive.AddComponent<HealPassiveSkill>().Init(passiveVO, 1);
			gun.Target = outside;
			gun.Emit();
			// With rate 1 and no delay, 1.1 seconds gives two hits: outside goes from 100 to 60
			// and the hero heals 10 per hit, from 50 to 70.
			UnityHost.Run(1.1f);
			Assert.Equal(60f, outside.Amount);
			Assert.Equal(70f, hero.Amount);
		}

		// Idle until an enemy is in range, then attacking it until it leaves or the retreat event comes.
		static FSMData AttackGraph()
		{
			var data = ScriptableObject.CreateInstance<FSMData>();
			data.initialState = "Idle";
			var idle = new FSMStateData { name = "Idle" };
			idle.transitions.Add(new FSMTransitionData { decision = new IsEnemyInRange(), targetState = "Attack" });
			var attack = new FSMStateData { name = "Attack" };
			attack.actions.Add(new StartAttack());
			// Leaving Attack for any reason runs StopAttack, so a transition to Idle halts the
			// gun.
			attack.onExitActions.Add(new StopAttack());
			// With trueState false, this transition fires when no enemy is in range, sending the
			// unit back to Idle.
			attack.transitions.Add(new FSMTransitionData { decision = new IsEnemyInRange(), trueState = false, targetState = "Idle" });
			data.states.Add(idle);
			data.states.Add(attack);
			// Event 7 works from any state and forces Idle.
			data.anyStateTransitions.Add(new FSMTransitionData { eventId = 7, targetState = "Idle" });
			return data;
		}

		[Fact]
		public void TheStateMachineSwitchesStateOnItsDecisionsAndEvents()
		{
			Game.StartToGameScene();
			var unit = new GameObject("unit");
			unit.AddComponent<UnitAI>();
			Detector(unit, 3f);
			var gun = Gun(unit, -5f, 0.5f, 0f);
			var enemy = Body("enemy", new Vector3(2f, 0f, 0f), "Defender");
			var fsm = unit.AddComponent<FSMMonoController>();
			fsm.ResetWithNewInitialData(AttackGraph());
			Assert.False(gun.IsPlaying);
			UnityHost.Run(0.5f);
			Assert.True(gun.IsPlaying);
			Assert.Same(enemy, gun.Target);
			Assert.True(enemy.Amount < 100f);

			// At x = 10 the enemy is outside the range of 3, so the Attack state exits. Health
			// then stays frozen for the following second.
			enemy.transform.position = new Vector3(10f, 0f, 0f);
			UnityHost.Run(0.2f);
			Assert.False(gun.IsPlaying);
			float left = enemy.Amount;
			UnityHost.Run(1f);
			Assert.Equal(left, enemy.Amount);

			enemy.transform.position = new Vector3(2f, 0f, 0f);
			UnityHost.Run(0.2f);
			Assert.True(gun.IsPlaying);
			// The event is handled without running frames, so the gun has stopped by the next
			// line.
			fsm.SendEvent(7);
			Assert.False(gun.IsPlaying);
		}
	}
}
