/*
 * Builds the battle's hero units from the player's deck, keeps them in one list and lets only one
 * of them be in play at a time. CreateHeros instantiates each hero inactive at the spawn point and
 * hooks its death, damage, target and movement events; StartBattle then selects the first one.
 * SelectHero swaps a new hero in where the previous one stands, carrying over its target, manual
 * destination and rotation before deactivating the old one. OnMapClick turns a tap into a
 * building, defensive hero or minion target, or into a plain move. Update switches the camera
 * between the selected hero and the main building as the hero crosses a z threshold.
 * SetMainBuilding, OnMapCreated and SetScreenSpaceCanvas must run before CreateHeros and Update,
 * which read the fields they set.
 */
using System;
using System.Collections.Generic;
using Zendenor;
using BriroTia;
using UnityEngine;
using Zenject;

namespace BriroTia
{
/// <summary>
/// This class creates the heroes from the give deck, and keeps them in his unit list, until they get destroyed
/// </summary>
public class HeroesController : MonoBehaviour
{

	//dependency injections
	[Inject] private AudioManager audioManager;
	[Inject] private ServerModel serverModel;
	[Inject] private CameraController cameraController;
	[Inject] private GameDataModel gameDataModel;
	[Inject] private HeroModel heroModel;
	[Inject] private GlobalResourcesManager globalResourcesManager;
	/// <summary>
	/// Used to instantiate hero prefabs so that Zenject fills the injections of the created
	/// objects.
	/// </summary>
	[Inject] private DiContainer container;
	[Inject] private HeroHealthBar.Factory heroHealthBarFactory;
	[Inject] private DottedPathDrawerComponent dottedPathDrawer;
	[Inject] private BattleSignal.HeroSwitchedSignal heroSwitchedSignal;
	[Inject] private BattleSignal.CommandCenterInViewSignal commandCenterInViewSignal;
	[Inject] private BattleSignal.ActivateSkillSignal activateSkill;
	[Inject] private MinionsController minionsController;
	[Inject] private PathfindingController pathfindingController;
	[Inject] private DefensiveHeroController defensiveHeroController;
	[Inject] private BattleSignal.UpdateHeroInvincibilitySignal updateHeroInvincibilitySignal;
	[Inject] private PlayerModel playerModel;
	[Inject] private TutorialSignal.OnHeroTakeDamage onHeroTakeDamage;

	/// <summary>
	/// Gets or sets the heroes.
	/// </summary>
	/// <value>The heroes.</value>
	public List<UnitAI> Units { get; protected set; }

	/// <summary>
	/// the current selected hero
	/// </summary>
	public UnitAI SelectedHero       { get; private set; }

	/// <summary>
	/// Subtracted from the building z value given to SetMainBuilding to get the z at which the
	/// camera turns to the command center.
	/// </summary>
	[SerializeField] private float showCommandCenterDistance = 5.5f;
	/// <summary>
	/// Hysteresis margin: the hero must fall this far below the threshold before the camera returns
	/// to it, so the camera does not flip every frame near the boundary.
	/// </summary>
	[SerializeField] private float showCommandCenterGoingBackDistance = 0.25f;
	/// <summary>
	/// Passed with the click position to FindNeareastBuilding when resolving a map tap.
	/// </summary>
	[SerializeField] private float spawnArea = 1f;
	/// <summary>
	/// Applied as sizeDelta to every health bar created in CreateHeros.
	/// </summary>
	[SerializeField] private Vector2 unitHealthBarSize;
	[SerializeField] private TargetIndicator targetIndicator;
	[SerializeField] private	ClickPositionController clickPositionController;


	private readonly Vector3 outOfView = new Vector3(1000, 1000, 1000);
	/// <summary>
	/// Example: SetMainBuilding(20, b) with the default distance gives 20 - 5.5 = 14.5; the camera
	/// switches to the building at z &gt;= 14.5 and back at z &lt;= 14.25.
	/// </summary>
	private float showCommandCenterTreshold;
	/// <summary>
	/// Stored by OnMapCreated and copied into each hero whose stone is still active when
	/// CreateHeros runs.
	/// </summary>
	private int offensiveStoneLevel;
	private BuildingAI mainBuilding;
	private DefensiveHighlightComponent currentHiglight;
	/// <summary>
	/// Single reusable marker for manual move destinations, created on the first plain map tap;
	/// SelectHero points a newly selected hero at the same marker.
	/// </summary>
	private GameObject gameObjectUnitMovement;
	private MapBehaviour currentMap;
	private Vector3 spawnPoint;
	private Transform screenSpaceCanvas;
	/// <summary>
	/// Tracks which camera mode Update last set, so the camera is only reconfigured when the hero
	/// crosses the threshold.
	/// </summary>
	private bool commandCenterInView;

	private const float zoomCommandCenter = 0.35f;
	private const float zoomHero = 1f;
	/// <summary>
	/// Mirror of the selected hero's target, kept so its OnDestroyed handler can be removed later
	/// and so the target can be handed to the next selected hero.
	/// </summary>
	private Zendenor.IDefensiveComponent unitCurrentTarget;

	/// <summary>
	/// True while the player has chosen a target or destination; cleared when movement completes,
	/// when the hero picks its own target, or when the target is destroyed.
	/// </summary>
	public bool IsUsingManualTargeting;

	/// <summary>
	/// Invoked on every selection with the hero's spell icon and skill component.
	/// </summary>
	public Action<Sprite, ISkillComponent> OnHeroSelected;

	/// <summary>
	/// Zenject calls this after injection; the signal subscriptions are removed again in OnDestroy.
	/// </summary>
	[Inject]
	void Init()	{
		updateHeroInvincibilitySignal += UpdateHeroesInvincibility;
		activateSkill += ActivateSkill;
	}

	private void Awake()
	{
		// Created in Awake so the list exists before CreateHeros adds to it.
		Units = new List<UnitAI>();
	}

	private void Update()
	{
		// Both branches need a selected hero, so nothing happens before StartBattle.
		if (!commandCenterInView && SelectedHero!= null)
		{
			if (SelectedHero.transform.position.z >= showCommandCenterTreshold)
			{
				commandCenterInView = true;
				// Follows the main building, which SetMainBuilding must have supplied.
				cameraController.SetCameraMode(CameraMode.FollowTarget, mainBuilding.transform, 1f);
				cameraController.ZoomTo (zoomCommandCenter);
				commandCenterInViewSignal.Fire();
			}
		}
		else if (commandCenterInView && SelectedHero!= null)
		{
			// Uses the lower bound (threshold minus margin), not the threshold itself.
			if (SelectedHero.transform.position.z <= showCommandCenterTreshold - showCommandCenterGoingBackDistance)
			{
				commandCenterInView = false;
				cameraController.SetCameraMode(CameraMode.FollowTarget, SelectedHero.transform, 3f);
				cameraController.ZoomTo (zoomHero);
			}
		}
	}

	void OnDestroy()	{
		updateHeroInvincibilitySignal -= UpdateHeroesInvincibility;
		activateSkill -= ActivateSkill;
	}
	/// <summary>
	/// Sets the screen space canvas.
	/// </summary>
	/// <param name="canvas">Canvas.</param>
	public void SetScreenSpaceCanvas(Transform canvas)
	{
		screenSpaceCanvas = canvas;
	}

	public void SetMainBuilding(float showCommandCenter, BuildingAI mainBuildingParam)
	{
		// Threshold on the hero z coordinate; see the worked numbers on the field.
		showCommandCenterTreshold = showCommandCenter - showCommandCenterDistance;
		mainBuilding = mainBuildingParam;
	}

	public void OnMapCreated(MapBehaviour curreMapBehaviour, int offensiveStoneLevel, Vector3 spawnPointParam, Vector3 heroSpawnPointOffset)
	{
		this.offensiveStoneLevel = offensiveStoneLevel;

		currentMap = curreMapBehaviour;

		// Heroes are placed here on creation and the first one spawns here.
		spawnPoint = spawnPointParam + heroSpawnPointOffset;
	}

	/// <summary>
	/// Needs at least one unit from CreateHeros; Units[0] throws on an empty list. SelectedHero is
	/// set before SelectHero because SelectHero reads SelectedHero.IsSelected; the fresh hero is
	/// not yet selected, so it spawns at spawnPoint.
	/// </summary>
	public void StartBattle()
	{
		cameraController.ZoomTo (zoomHero);
		EffectComponent effectsFirst = Units[0].GetComponent<EffectComponent>();
		SelectedHero = Units[0];
		SelectHero(Units[0]);
		audioManager.PlaySound(AudioList.SpawnHeroesSoldiers);
		if (effectsFirst != null) {
			effectsFirst.AddOrUpdateEffect (VisualEffectActions.OnSpawn, Units [0].HeroVO.OnSpawnEffectId, false, Units [0].OnSkillEffect);
		}
	}

	/// <summary>
	/// Returns true once the last hero is gone, after hiding the selected hero; otherwise selects
	/// the first remaining unit, which, if the old selected hero is still flagged selected, spawns
	/// at its position.
	/// </summary>
	public bool RemoveDeadUnit(UnitAI unit)
	{
		Units.Remove(unit);
		if (Units.Count <= 0) {
			SelectedHero.gameObject.SetActive (false);
			return true;
		} else {
			SelectHero (Units[0]);
		}
		return false;
	}



	/// <summary>
	/// spawns the new hero
	/// </summary>
	/// <param name="position">Spawn position.</param>
	/// <param name="hero">Hero to spawn.</param>
	private void SpawnHero(Vector3 position, UnitAI hero)
	{
		// Reactivates the hero that was created inactive; OnSpawn runs before the camera and
		// effect updates.
		hero.transform.localPosition = position;
		hero.gameObject.SetActive(true);
		if (hero.OnSpawn != null)
		{
			hero.OnSpawn();
		}
		//We set the camera mode back to FollowTarget, if the camera is still not in the command center view
		if(commandCenterInView == false)
			cameraController.SetCameraMode (CameraMode.FollowTarget, hero.transform, 3f);

		EffectComponent effects = hero.GetComponent<EffectComponent>();
		if (effects != null) {
			effects.PlayEffect(VisualEffectActions.OnSpawn);
		}
	}


	/// <summary>
	/// Each unit's OnDestroyed is wired to the caller's callback, so removal (for example through
	/// RemoveDeadUnit) is up to the caller.
	/// </summary>
	public void CreateHeros(EventHandler removeDeadUnitCallback)
	{
		var userCurrentHeroes = heroModel.GetHeroesFromDeck();
		var units = new Dictionary<HeroVO, int>();

		for (int i = 0; i < userCurrentHeroes.Count; i++)
		{
			// The stone counts only while its end time is later than the server UTC time;
			// otherwise StoneId is set to -1.
			if (userCurrentHeroes[i].ActiveStoneEndTime - serverModel.UTCTime.Value > 0)
			{
				userCurrentHeroes[i].HeroVO.StoneId = userCurrentHeroes[i].StoneId;
				userCurrentHeroes[i].HeroVO.stoneLevel = offensiveStoneLevel;
			}
			else
			{
				userCurrentHeroes[i].HeroVO.StoneId = -1;
			}
			// Keyed by HeroVO, so two deck entries sharing one HeroVO make Dictionary.Add throw
			// ArgumentException.
			units.Add(userCurrentHeroes[i].HeroVO, userCurrentHeroes[i].Level);
		}

		foreach(var item in units)
		{
			var unit = container.InstantiatePrefabForComponent<UnitAI> (globalResourcesManager.GetResourceById<GameObject>(item.Key.PrefabAssetId));
			unit.InitComponents(item.Key, item.Value, false, null, item.Key.stoneLevel);
			audioManager.LoadDynamicSoundGroup(item.Key.AudioPrefabAssetId);
			AnimationHeroShaders animationShaders = unit.GetComponent<AnimationHeroShaders>();
			animationShaders.SetDisintegration(1);
			unit.gameObject.name = item.Key.Name;
			unit.transform.parent = currentMap.transform;
			unit.transform.position = this.spawnPoint;

			// Stays inactive until SelectHero spawns it.
			unit.gameObject.SetActive(false);
			Units.Add(unit);

			if (gameDataModel.Cheat.isHeroInvincible) {
				unit.GetComponent<IDefensiveComponent>().Invincibility = true;
			}
			if (gameDataModel.Cheat.isSkillDeactivated) {
				unit.GetComponent<ISkillComponent>().IsActive = false;
			}
			unit.GetComponent<IDefensiveComponent>().OnDestroyed += removeDeadUnitCallback;
			// The tutorial signal fires only for negative amounts, which this handler treats as
			// damage.
			unit.GetComponent<IDefensiveComponent>().OnReceived += (sender, e) => { if (e.IssuedAmount < 0) onHeroTakeDamage.Fire(); };

			unit.OnSetCurrentTarget += Hero_OnSetCurrentTarget;
			unit.GetComponent<IMovementComponent> ().OnMovementCompleted += HeroesController_OnMovementCompleted;
		}

		// One health bar per created unit, parented to the screen-space canvas set by
		// SetScreenSpaceCanvas.
		for (int i = 0; i < Units.Count; i++)
		{
			HeroHealthBar unitHealthBar =  heroHealthBarFactory.Create() ;
			unitHealthBar.transform.SetParent(screenSpaceCanvas, false);
			unitHealthBar.Init(Units[i], Units[i].healthBarAnchor);
			//The health bar size is set manually
			unitHealthBar.rectTransform.sizeDelta = unitHealthBarSize;
		}

		// In the FTUE with a single hero, that hero's MinimumAmount is set to 1.
		if (playerModel.UserStatus == UserStatus.InFTUE && Units.Count == 1) {
			IDefensiveComponent hero = Units [0].GetCachedItemComponent<IDefensiveComponent> ();
			hero.MinimumAmount = 1;
		}
	}

	void HeroSkillComponent_OnSkillActivated (object sender, EventArgs e)
	{
		var args = e as SkillEventArgs;
		args.skillActivated.GetComponent<IAISkillComponent>().ActivateSkill();
	}
	void HeroSkillComponent_OnSkillDeactivated (object sender, EventArgs e)
	{
		var args = e as SkillEventArgs;
		args.skillActivated.GetComponent<IAISkillComponent>().DesactivateSkill();
	}

	void HeroesController_OnMovementCompleted (object sender, EventArgs e)
	{
		IsUsingManualTargeting = false;
	}

	/// <summary>
	/// Reacts only to the selected hero; a new target moves the OnDestroyed subscription to it,
	/// clears the old highlight and places the indicator by target type, building or minion.
	/// </summary>
	void Hero_OnSetCurrentTarget (object sender, EventArgs e)
	{
		UnitAI unit = sender as UnitAI;
		if (unit == SelectedHero)
		{
			IsUsingManualTargeting = false;
			
			if(unitCurrentTarget != unit.CurrentTarget)
			{
				if(unitCurrentTarget != null)
				{
					unitCurrentTarget.OnDestroyed -= UnitCurrentTarget_OnDestroyed;
				}
				unitCurrentTarget = unit.CurrentTarget;
				//if hero is moving to a target let set the target indicator
				if (unitCurrentTarget != null)
				{
					RemoveCurrentHighlight();
					
					unitCurrentTarget.OnDestroyed += UnitCurrentTarget_OnDestroyed;
					
					BaseItemAI targetAI = unitCurrentTarget.gameObject.GetComponent<BaseItemAI>();
					if (targetAI is BuildingAI)
					{
						targetIndicator.SetTargetOnBuilding(unitCurrentTarget.gameObject.transform.position, (targetAI as BuildingAI).BuildingVO.Type);
					}
					else if (targetAI is MinionAI)
					{
						targetIndicator.SetTargetOnMinion(unitCurrentTarget.gameObject.transform);
					}
					
					AddCurrentHighlight(unitCurrentTarget);
					
				}
			}
		}
	}

	/// <summary>
	/// Clears both the mirrored and the hero's target, so the hero stops chasing a destroyed object
	/// and manual targeting ends.
	/// </summary>
	void UnitCurrentTarget_OnDestroyed (object sender, EventArgs e)
	{
		if(unitCurrentTarget != null)
		{
			unitCurrentTarget.OnDestroyed -= UnitCurrentTarget_OnDestroyed;
			unitCurrentTarget = null;
		}
		SelectedHero.SetCurrentTarget(null);
		IsUsingManualTargeting = false;
	}

	
	/// <summary>
	/// Selecthero and put the old one out of the playing area (better than using disable/enable which makes the AI to stop in their tracks)
	/// </summary>
	/// <param name="unit">Unit.</param>
	public void SelectHero(UnitAI unit)
	{
		// Reads SelectedHero.IsSelected, so SelectedHero must already be non-null (StartBattle
		// ensures this). If the current hero is selected, the new hero appears at its position and
		// takes over its state; otherwise the new hero appears at spawnPoint.
		bool changeHero = false;

		Vector3 previousHeroPosition = spawnPoint;
		UnitAI previousHero = null;

		if (SelectedHero.IsSelected) {
			changeHero = true;

			previousHeroPosition = SelectedHero.transform.position;
			SpawnHero (previousHeroPosition, unit);
			previousHero = SelectedHero;

		} else {
			SpawnHero (previousHeroPosition, unit);
		}


		unit.IsSelected = true;
		SelectedHero = unit;
		// Resets the new hero's state machine before any target or destination is given to it.
		SelectedHero.GetComponent<Zendenor.Heimdall.FSMMonoController>().ResetFSM();

		//make sure that the current target still alive
		if(unitCurrentTarget != null && !unitCurrentTarget.IsActive)
		{
			// A target that is no longer active is dropped instead of being passed on.
			unitCurrentTarget = null;
		}

		UnityNavmeshAgentMovementComponent newHeroMovement = SelectedHero.GetComponent<UnityNavmeshAgentMovementComponent>();
		//if there is a target send new hero toward it
		if (unitCurrentTarget !=  null)
		{
			RemoveCurrentHighlight();
			// The previous target goes to the new hero, with a path computed when it is out of
			// range.
			SetManualTarget(unitCurrentTarget, SelectedHero);
			newHeroMovement.IsDestinationSet = true;
			IsUsingManualTargeting = true;
		}
		else if (IsUsingManualTargeting)
		{
			// Sends the new hero to the last manual move marker and tells its state machine that a
			// manual destination is set.
			newHeroMovement.Target = new MovementTarget(gameObjectUnitMovement.transform);
			SelectedHero.GetComponent<Zendenor.Heimdall.FSMMonoController>().SendEvent(BattleFSMGraphs.ManualDestinationEvent);
			newHeroMovement.IsDestinationSet = true;
		}


		// The outgoing hero hands over its facing and rotation target, then is stopped,
		// deselected, hidden and cleared of its target.
		if (previousHero != null) {
			SelectedHero.transform.rotation = previousHero.transform.rotation;

			var newHeroRotateComponent = SelectedHero.GetComponent<RotateComponent> ();
			var previousHeroRotateComponent = previousHero.GetComponent<RotateComponent> ();
			newHeroRotateComponent.Target = previousHeroRotateComponent.Target;
			newHeroRotateComponent.Activate = previousHeroRotateComponent.Activate;
			if (newHeroRotateComponent.Source != null && previousHeroRotateComponent.Source != null) {
				newHeroRotateComponent.Source.rotation = previousHeroRotateComponent.Source.rotation;
			}

			previousHero.GetComponent<IMovementComponent> ().Stop ();
			previousHero.IsSelected = false;

			previousHero.gameObject.SetActive (false);

			previousHero.SetCurrentTarget (null);
		}
		//Selected Hero !
		dottedPathDrawer.SetNewTarget (SelectedHero.gameObject);

		if (OnHeroSelected != null) {
			OnHeroSelected (unit.SpellIcon, unit.GetComponent<ISkillComponent> ());
		}
		if (changeHero) {
			// Fired only on a switch between heroes, not on the first selection.
			heroSwitchedSignal.Fire (unit);
		}
	}


	/// <summary>
	/// Handler for the skill activation signal; does nothing before any hero is selected.
	/// </summary>
	private void ActivateSkill()
	{
		if (SelectedHero != null)
		{
			SelectedHero.GetComponent<ISkillComponent> ().Apply ();
		}
	}


	/// <summary>
	/// Clears the highlight and target, then stops both movement and attack of the selected hero.
	/// </summary>
	public void StopSelectedHero(bool activateAutoPlay)
	{
		SelectedHero.IsAutoActivate = activateAutoPlay;

		RemoveCurrentHighlight();
		SelectedHero.SetCurrentTarget(null);

		SelectedHero.GetCachedItemComponent<IMovementComponent>().Stop();
		SelectedHero.GetCachedItemComponent<IOffensiveComponent>().Stop();
	}

	/// <summary>
	/// Range is element 1 of AttackRange for the hero's current level; a path is computed only when
	/// the target is at least that far. Example: range 3 with the target 5 away computes a path; 2
	/// away computes none.
	/// </summary>
	private void SetManualTarget(IDefensiveComponent newTarget, UnitAI ai)
	{
		ai.SetCurrentTarget(newTarget);

		float range = ai.HeroVO.Levels[ai.Level].AttackRange[1];
			if (Vector3.Distance(newTarget.gameObject.transform.position, ai.transform.position) >= range)
			{
				PathfindingController.CalculatePathToTarget(newTarget, ai, range);
			}

	}


	/// <summary>
	/// Change the unit target according to the map click done by the player
	/// </summary>
	/// <param name="positionClick">Position click.</param>
	public void OnMapClick(Vector3 positionClick)
	{
		//Desactivate AI auto active when skill is done.
		SelectedHero.IsAIAutoPassiveActivated = false;
		// Checked in priority order below: building, defensive hero, minion, otherwise a plain
		// move to the click.
		BuildingSlot filteredBuilding = null;
		MinionAI filteredMinion = null;

		// Taps are ignored unless the hero is active and has this navmesh component.
		UnityNavmeshAgentMovementComponent selectedAgent = SelectedHero.GetComponent<UnityNavmeshAgentMovementComponent>();

		if (SelectedHero != null )
		{
			if (SelectedHero.isActiveAndEnabled && selectedAgent != null)
			{
				//Prioritize building and minion filter, if found just, just give them as target
				filteredBuilding =  currentMap.FindNeareastBuilding(positionClick, spawnArea, true, -1);
				filteredMinion = minionsController.FindDefensiveMinion(positionClick);
				UnitAI defensiveHero = defensiveHeroController.FindDefensiveHero(positionClick);

				// ATTACK
				if (filteredBuilding != null) 
				{
					var newTarget = filteredBuilding.Building.transform.GetComponent<IDefensiveComponent>();

					// Tapping the current target again changes nothing and plays no sound.
					if(newTarget != SelectedHero.CurrentTarget)
					{
						RemoveCurrentHighlight();
						SetManualTarget(newTarget, SelectedHero);
						selectedAgent.IsDestinationSet = true;
						
						IsUsingManualTargeting = true;
						
						audioManager.PlaySound(AudioList.TapOnMap);
					}
				}
				// DEFEND
				else if( defensiveHero != null)
				{
					var newTarget = defensiveHero.GetComponent<IDefensiveComponent>();
					
					if(SelectedHero.CurrentTarget != newTarget)
					{
						RemoveCurrentHighlight();
						SetManualTarget(newTarget, SelectedHero);
						selectedAgent.IsDestinationSet = true;
						
						IsUsingManualTargeting = true;
						
						audioManager.PlaySound(AudioList.TapOnMap);
					}
				}
				// ATTACK
				else if (filteredMinion != null)
				{
					IDefensiveComponent newTarget = filteredMinion.GetComponent<IDefensiveComponent>();
					
					//do not set again if already selected
					if(SelectedHero.CurrentTarget != newTarget)
					{
						RemoveCurrentHighlight();
						SetManualTarget(newTarget, SelectedHero);
						selectedAgent.IsDestinationSet = true;
						
						IsUsingManualTargeting = true;
						
						audioManager.PlaySound(AudioList.TapOnMap);
					}
				}
				//move the hero if there is no target under mouse click
				else
				{
					audioManager.PlaySound(AudioList.TapOnMap);

					//For perf issue, we keep one GameObject only
					if (gameObjectUnitMovement == null)
					{
						// Created on the first plain move and moved on later taps.
						gameObjectUnitMovement = new GameObject();
					}
					gameObjectUnitMovement.transform.position = positionClick;
					RemoveCurrentHighlight();
					SelectedHero.SetCurrentTarget(null);

					// Clearing the target first makes the hero walk to the marker instead of
					// chasing the old target.
					selectedAgent.Target = new MovementTarget(gameObjectUnitMovement.transform);


					clickPositionController.transform.position = positionClick;
					clickPositionController.Play();

					selectedAgent.IsDestinationSet = true;
					IsUsingManualTargeting = true;
				}
			}
			// Highlights whatever target the hero ends up with, including one it already had.
			if (SelectedHero.CurrentTarget != null)
			{
				AddCurrentHighlight(SelectedHero.CurrentTarget);
			}
		}
	}

	/// <summary>
	/// Remembers the highlight component so RemoveCurrentHighlight can undo it; targets without one
	/// get no highlight.
	/// </summary>
	private void AddCurrentHighlight(IDefensiveComponent target)
	{
		if (target != null)
		{
			currentHiglight = target.gameObject.GetComponent<DefensiveHighlightComponent>();
			if (currentHiglight != null)
			{
				currentHiglight.PlayHighlightEffect();
			}
		}
	}

	/// <summary>
	/// Leaves the field set, so a later call plays the remove effect on the same component again.
	/// </summary>
	private void RemoveCurrentHighlight()
	{
		if (currentHiglight != null)
		{
			currentHiglight.PlayRemoveHighlightEffect();
		}
	}

	/// <summary>
	/// Only heroes still above zero Amount get the new flag; the Ref&lt;bool&gt; is cast to read
	/// its value.
	/// </summary>
	private void UpdateHeroesInvincibility(Ref<bool> doInvincibility)
	{
		foreach (var unit in Units)
		{
			var defComponent = unit.GetComponent<IDefensiveComponent>();
			if (defComponent!= null && defComponent.Amount > 0)
				defComponent.Invincibility = (bool)doInvincibility;

		}
	}
}
}
