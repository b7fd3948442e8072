/*
 * Shows battle objects on a one-axis vertical minimap by mapping each object's world z, between
 * the spawn point and the main building, onto the height of a UI rect. PostInject subscribes to
 * the mediator, the defensive-hero signal and the minion controller's spawn events. Init picks the
 * marker sprites and takes a hero marker from the pool once the map is ready. MapCreated fixes the
 * z range, places wall markers once and creates building info items. Spawned units get pooled
 * markers kept in unitsToUpdateDictionary, which Update repositions every frame until their
 * destroy handlers return them to the pool.
 */
using System;
using System.Collections.Generic;
using Zenject;
using BriroTia;
using UnityEngine.UI;
using UnityEngine;
using Zendenor;

namespace BriroTia
{
    public class MinimapController : MonoBehaviour
    {

        /// <summary>
        /// Unclamped fraction of the selected hero's progress from spawn z to main-building z, so
        /// it can fall below 0 or above 1. It reads SelectedHero without a null check, so callers
        /// check it first, as UpdateMiniMap does.
        /// </summary>
        public float CharacterPercent { get { return (heroesController.SelectedHero.transform.position.z - minimapStartingPosition.z) / heightMapDistance; } }

		[Inject]
		DiContainer container;

		[Inject]
		private BattleModel battleModel;

        [Inject]
        private GameDataModel gameDataModel;

        [Inject]
        public GlobalResourcesManager resourcesManager;

        [Inject]
        private HeroesController heroesController;

        [Inject]
        private MinionsController minionsController;

        [Inject]
        private BuildingInformationItem.Factory buildingInformationItemFactory;

        [Inject]
        private BattleSignal.SpawnDefensiveHeroSignal spawnDefensiveHeroSignal;

        [SerializeField]
        private BattleMediator battleMediator;

        [SerializeField]
		private Transform elementsParent;

		[SerializeField]
		private RectTransform miniMapHeight;

		[SerializeField]
		private Transform herosParent;

		/// <summary>
		/// Pool sizes used by Preload for hero, wall and defensive-hero markers.
		/// </summary>
		[SerializeField]
		private int nbHeroMarkedNeeded = 1;

		[SerializeField]
		private int nbWallMarkedNeeded = 5;

        [SerializeField]
        private int nbDefensiveHeroMarkedNeeded = 1;

        /// <summary>
        /// Moving units keyed by their world transform, mapped to their marker rect; UpdateMiniMap
        /// repositions these each frame and the destroy handlers remove them.
        /// </summary>
        private Dictionary<Transform, RectTransform> unitsToUpdateDictionary;
        /// <summary>
        /// Wall markers, positioned only once in MapCreated and hidden, not removed, when their
        /// wall is destroyed.
        /// </summary>
        private Dictionary<Transform, RectTransform> elementsDictionary;
        private MarkerComponent heroMarker;
		/// <summary>
		/// Set in MapCreated; every marker position before that uses a zero range.
		/// </summary>
		private Vector3 minimapStartingPosition;
		private Vector3 minimapEndingPosition;
		private float heightMapDistance;

		/// <summary>
		/// Chosen in Init by battle type and applied to defensive hero and minion markers.
		/// </summary>
		private Sprite defensiveHeroMarkerSprite;
		private Sprite defensiveMinionMarkerSprite;

		/// <summary>
		/// Called by Zenject after injection. Init runs now if the battle is already running;
		/// otherwise it waits for OnMapReady.
		/// </summary>
		[Inject]
		private void PostInject()
		{
            if (battleMediator.IsGameRunning)
                Init();
            else
                battleMediator.OnMapReady += Init;

            unitsToUpdateDictionary = new Dictionary<Transform, RectTransform>();
            elementsDictionary = new Dictionary<Transform, RectTransform>();
            battleMediator.OnMapCreatedEvent += MapCreated;

            spawnDefensiveHeroSignal += SpawnDefensiveHeroMarker;
            minionsController.OnDefensiveUnitSpawned += CreateDefensiveUnitMarker;
            minionsController.OnOffensiveUnitSpawned += CreateOffensiveUnitMarker;
        }

        /// <summary>
        /// Warms the marker pools. The defensive and offensive unit pools both use the minion
        /// controller's OffensiveMinionToPreload count.
        /// </summary>
        public void Preload()
        {
            resourcesManager.PreloadPoolByResourceId(this.gameDataModel.GameConfigs.DefensiveUnitsMarkerId, this.minionsController.OffensiveMinionToPreload, this.container);
            resourcesManager.PreloadPoolByResourceId(this.gameDataModel.GameConfigs.HeroMarkerId, this.nbHeroMarkedNeeded, this.container);
            resourcesManager.PreloadPoolByResourceId(this.gameDataModel.GameConfigs.OffensiveUnitsMarkerId, this.minionsController.OffensiveMinionToPreload, this.container);
            resourcesManager.PreloadPoolByResourceId(this.gameDataModel.GameConfigs.WallMarkerId, this.nbWallMarkedNeeded, this.container);
            resourcesManager.PreloadPoolByResourceId(this.gameDataModel.GameConfigs.DefensiveHeroMarkerId, this.nbDefensiveHeroMarkedNeeded, this.container);
        }

        void Update()
		{
			UpdateMiniMap();
		}

		/// <summary>
		/// Removing MapCreated again covers the case where the map was never created and MapCreated
		/// never unsubscribed itself; removing an absent handler does nothing.
		/// </summary>
		private void OnDestroy()
		{
			battleMediator.OnMapCreatedEvent -= MapCreated;

            spawnDefensiveHeroSignal -= SpawnDefensiveHeroMarker;
            minionsController.OnDefensiveUnitSpawned -= CreateDefensiveUnitMarker;
            minionsController.OnOffensiveUnitSpawned -= CreateOffensiveUnitMarker;
        }

		/// <summary>
		/// PVP, Test and any unlisted battle type share one sprite pair. PVE and FTUE choose
		/// between two pairs depending on whether the battle mode is Operation.
		/// </summary>
		private void Init()
		{
			switch (battleMediator.BattleType)
			{
				case BattleType.PVP:
				case BattleType.Test:
					defensiveHeroMarkerSprite = resourcesManager.AssetResources.Icons["rc_ui_minimap_hero_pvp"];
					defensiveMinionMarkerSprite = resourcesManager.AssetResources.Icons["rc_ui_minimap_enemy_pvp"];
					break;
				case BattleType.PVE:
                case BattleType.FTUE:
					if (battleModel.BattleMode == BattleMode.Operation)
					{
						defensiveHeroMarkerSprite = resourcesManager.AssetResources.Icons["rc_ui_minimap_hero_pvo"];
						defensiveMinionMarkerSprite = resourcesManager.AssetResources.Icons["rc_ui_minimap_enemy_pvo"];
					} else
					{
						defensiveHeroMarkerSprite = resourcesManager.AssetResources.Icons["rc_ui_minimap_hero_pve"];
						defensiveMinionMarkerSprite = resourcesManager.AssetResources.Icons["rc_ui_minimap_enemy_pve"];
					}
					break;
				default:
					defensiveHeroMarkerSprite = resourcesManager.AssetResources.Icons["rc_ui_minimap_hero_pvp"];
					defensiveMinionMarkerSprite = resourcesManager.AssetResources.Icons["rc_ui_minimap_enemy_pvp"];
					break;
			}

			// The single hero marker is reused for whichever hero is selected. SetParent with
			// false keeps local values, and the position is then reset before UpdateMiniMap places
			// it.
			heroMarker = resourcesManager.GetPooledGameObjectByResourceId(gameDataModel.GameConfigs.HeroMarkerId, container).GetComponent<MarkerComponent>();
			heroMarker.transform.SetParent(herosParent, false);
			heroMarker.transform.position = Vector3.zero;
		}

		/// <summary>
		/// Defines the minimap range from the mediator's spawn point to the first main building, so
		/// at least one main building must exist.
		/// </summary>
		private void MapCreated(object sender, EventArgs e)
		{
			List<BuildingAI> commandCenter = battleMediator.CurrentMap.GetBuildingsByType(AttackTargetType.Main);
			List<BuildingAI> walls = battleMediator.CurrentMap.GetBuildingsByType(AttackTargetType.Wall);

            minimapStartingPosition = battleMediator.SpawnPoint;
			minimapEndingPosition = commandCenter[0].transform.position;

			// For example, spawn z 0 and main building z 100 give a distance of 100. A wall at z
			// 25 on a 400-high minimap sits at 0.25 × 400 = 100.
			heightMapDistance = minimapEndingPosition.z - minimapStartingPosition.z;

            foreach (BuildingAI wall in walls)
			{
				MarkerComponent wallMarker = resourcesManager.GetPooledGameObjectByResourceId(gameDataModel.GameConfigs.WallMarkerId, container).GetComponent<MarkerComponent>();
				wallMarker.transform.SetParent(elementsParent, false);
				wallMarker.transform.position = Vector3.zero;
				// Positions below the spawn point clamp to 0 and positions past the main building
				// clamp to the full height. This is computed only here, so wall markers never move
				// afterwards.
				float add = Mathf.Clamp((wall.transform.position.z - minimapStartingPosition.z) / heightMapDistance, 0f, 1f) * miniMapHeight.sizeDelta.y;
				wallMarker.MarkerRectTransform.anchoredPosition = new Vector3(0, add, 0);
				// Ties the wall's destruction to hiding its marker through elementsDictionary.
				wall.GetCachedItemComponent<IDefensiveComponent>().OnDestroyed += Wall_OnDestroyed;

				elementsDictionary.Add(wall.transform, wallMarker.MarkerRectTransform);
			}

            // Every building in the mediator gets an info item, not only walls.
            foreach (BuildingAI building in this.battleMediator.Buildings)
            {
                BuildingInformationItem info = buildingInformationItemFactory.Create();
                info.Init(building.BuildingVO, building.transform);
            }

            // Unsubscribes itself, so the range and wall markers are set up only once.
            battleMediator.OnMapCreatedEvent -= MapCreated;
		}

		private void UpdateMiniMap()
		{
			// heroMarker stays null until Init runs, so nothing about the hero is drawn before the
			// map is ready.
			if (heroMarker != null)
			{
                // Hides the marker whenever no hero is selected or the selected hero is inactive,
                // rather than leaving it at its last position.
                if (heroesController.SelectedHero != null && heroesController.SelectedHero.isActiveAndEnabled)
				{
					heroMarker.gameObject.SetActive(true);

					float add = Mathf.Clamp(CharacterPercent, 0f, 1f) * miniMapHeight.sizeDelta.y;
					heroMarker.MarkerRectTransform.anchoredPosition = new Vector3(0, add, 0);
				} else
				{
					heroMarker.gameObject.SetActive(false);
				}
			}

			foreach (KeyValuePair<Transform, RectTransform> markerElement in unitsToUpdateDictionary)
			{
				// Unity's null comparison also catches destroyed objects, so entries whose unit or
				// marker was destroyed without a destroy event are skipped instead of throwing.
				if (markerElement.Key != null && markerElement.Value != null)
				{
					float add = Mathf.Clamp((markerElement.Key.position.z - minimapStartingPosition.z) / heightMapDistance, 0f, 1f) * miniMapHeight.sizeDelta.y;
					markerElement.Value.anchoredPosition = new Vector3(0, add, 0);
				}
			}
		}

		/// <summary>
		/// Driven by the defensive-hero signal. Dictionary.Add throws if the same unit transform is
		/// already tracked.
		/// </summary>
		private void SpawnDefensiveHeroMarker(IDefensiveComponent unit)
		{
			MarkerComponent marker = resourcesManager.GetPooledGameObjectByResourceId(gameDataModel.GameConfigs.DefensiveHeroMarkerId, container).GetComponent<MarkerComponent>();
			marker.transform.SetParent(elementsParent, false);
			float add = Mathf.Clamp((unit.gameObject.transform.position.z - minimapStartingPosition.z) / heightMapDistance, 0f, 1f) * miniMapHeight.sizeDelta.y;
		    marker.transform.position = Vector3.zero;
			marker.MarkerRectTransform.anchoredPosition = new Vector3(0, add, 0);
			marker.Image.sprite = defensiveHeroMarkerSprite;
			unit.OnDestroyed += DefensiveHero_OnDestroyed;

			unitsToUpdateDictionary.Add(unit.gameObject.transform, marker.MarkerRectTransform);
		}

		private void CreateDefensiveUnitMarker(object sender, EventArgs e)
		{
			// The sender is cast to MinionAI to reach its defensive component. The marker's
			// starting position is computed right away, so it appears in place before the next
			// Update.
			IDefensiveComponent unit = (sender as MinionAI).GetCachedItemComponent<IDefensiveComponent>();
			MarkerComponent marker = resourcesManager.GetPooledGameObjectByResourceId(gameDataModel.GameConfigs.DefensiveUnitsMarkerId, container).GetComponent<MarkerComponent>();
			marker.transform.SetParent(elementsParent, false);
            float add = Mathf.Clamp((unit.gameObject.transform.position.z - minimapStartingPosition.z) / heightMapDistance, 0f, 1f) * miniMapHeight.sizeDelta.y;
			marker.transform.position = Vector3.zero;
			marker.MarkerRectTransform.anchoredPosition = new Vector3(0, add, 0);
			marker.Image.sprite = defensiveMinionMarkerSprite;
			unit.OnDestroyed += DefensiveUnit_OnDestroyed;

			unitsToUpdateDictionary.Add(unit.gameObject.transform, marker.MarkerRectTransform);
		}

		/// <summary>
		/// Same flow as defensive units, but the marker keeps its prefab sprite.
		/// </summary>
		private void CreateOffensiveUnitMarker(object sender, EventArgs e)
		{
			IDefensiveComponent unit = (sender as MinionAI).GetCachedItemComponent<IDefensiveComponent>();
			MarkerComponent marker = resourcesManager.GetPooledGameObjectByResourceId(gameDataModel.GameConfigs.OffensiveUnitsMarkerId, container).GetComponent<MarkerComponent>();
			marker.transform.SetParent(elementsParent, false);
            float add = Mathf.Clamp((unit.gameObject.transform.position.z - minimapStartingPosition.z) / heightMapDistance, 0f, 1f) * miniMapHeight.sizeDelta.y;
			marker.transform.position = Vector3.zero;
			marker.MarkerRectTransform.anchoredPosition = new Vector3(0, add, 0);
			unit.OnDestroyed += OffensiveUnit_OnDestroyed;

			unitsToUpdateDictionary.Add(unit.gameObject.transform, marker.MarkerRectTransform);
		}

		/// <summary>
		/// Each unit destroy handler unsubscribes itself first, then returns the marker to the pool
		/// under the same resource id it was taken with. Finally it drops the entry so Update stops
		/// moving it.
		/// </summary>
		private void OffensiveUnit_OnDestroyed(object sender, EventArgs e)
		{
			IDefensiveComponent unit = sender as IDefensiveComponent;
			unit.OnDestroyed -= OffensiveUnit_OnDestroyed;

			RectTransform markerUI = null;
			if (unitsToUpdateDictionary.TryGetValue(unit.gameObject.transform, out markerUI))
			{
				resourcesManager.DespawnResource(markerUI.gameObject, gameDataModel.GameConfigs.OffensiveUnitsMarkerId);
				unitsToUpdateDictionary.Remove(unit.gameObject.transform);
			}
		}

		/// <summary>
		/// Same steps as the offensive handler, but despawns under the defensive-hero marker id.
		/// </summary>
		private void DefensiveHero_OnDestroyed(object sender, EventArgs e)
		{
			IDefensiveComponent unit = sender as IDefensiveComponent;
			unit.OnDestroyed -= DefensiveHero_OnDestroyed;

			RectTransform markerUI = null;
			if (unitsToUpdateDictionary.TryGetValue(unit.gameObject.transform, out markerUI))
			{
				resourcesManager.DespawnResource(markerUI.gameObject, gameDataModel.GameConfigs.DefensiveHeroMarkerId);
				unitsToUpdateDictionary.Remove(unit.gameObject.transform);
			}
		}

		/// <summary>
		/// Same steps, using the defensive unit marker id.
		/// </summary>
		private void DefensiveUnit_OnDestroyed(object sender, EventArgs e)
		{
			IDefensiveComponent unit = sender as IDefensiveComponent;
			unit.OnDestroyed -= DefensiveUnit_OnDestroyed;

			RectTransform markerUI = null;
			if (unitsToUpdateDictionary.TryGetValue(unit.gameObject.transform, out markerUI))
			{
				resourcesManager.DespawnResource(markerUI.gameObject, gameDataModel.GameConfigs.DefensiveUnitsMarkerId);
				unitsToUpdateDictionary.Remove(unit.gameObject.transform);
			}
		}

        /// <summary>
        /// Hides, rather than despawns, the marker stored for this transform in elementsDictionary,
        /// if one exists.
        /// </summary>
        private void CommandCenter_OnDestroyed(object sender, EventArgs e)
        {
            IDefensiveComponent unit = sender as IDefensiveComponent;
            unit.OnDestroyed -= CommandCenter_OnDestroyed;

            if (elementsDictionary.ContainsKey(unit.gameObject.transform))
            {
                elementsDictionary[unit.gameObject.transform].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Wall markers are only deactivated and stay in elementsDictionary, unlike unit markers,
        /// which go back to the pool.
        /// </summary>
        private void Wall_OnDestroyed(object sender, EventArgs e)
        {
            IDefensiveComponent unit = sender as IDefensiveComponent;
            unit.OnDestroyed -= Wall_OnDestroyed;

            if (elementsDictionary.ContainsKey(unit.gameObject.transform))
            {
				elementsDictionary[unit.gameObject.transform].gameObject.SetActive(false);
            }
        }
    }
}
