/*
 * Sets up a building's gameplay from its BuildingVO, using services filled in by Zenject
 * injection. InitComponents applies stones first, then configures detection ranges, detectable
 * tags, health, visual effect pools and anchors, and the attack, and finally adds any passive
 * skill. When the defensive component raises OnDestroyed, the handler switches detection off for
 * the building and removes the handlers InitComponents added. GetProjectileStatsVO reads back the
 * stats given to the projectile instancier during setup.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using UnityEngine;
	using Zenject;
	using Zendenor;
	using Zendenor.GamePlay.Components.Detection;

	public class BuildingAI : BriroTiaAI, IAISharedInformations
	{
		[Inject]
		ProjectileInstancier ProjectileInstancier;

		[Inject]
		DiContainer container;

		[Inject]
		GameDataModel gameDataModel;

		[Inject]
		VisualEffectManager visualEffectManager;

		[Inject]
		GlobalResourcesManager resourcesManager;

		[Inject]
		PlayerModel playerModel;

		[Inject]
		TutorialManager tutorialManager;

		/// <summary>
		/// Optional anchors for the attack effect: with none, effectAnchor is used; the first gets
		/// OnAttack and the second OnAttackSecondary; entries past the second are not used.
		/// </summary>
		[SerializeField]
		List<Transform> onAttackEffectAnchors;

		public Transform healthBarAnchor;

		/// <summary>
		/// Anchor registered for OnDamageToReceive, the effect shown when this building takes
		/// damage.
		/// </summary>
		public Transform onAttackedEffectAnchor;

		public Transform onTargetedAnchor;

		/// <summary>
		/// Anchor for the destruction effect, used only when OnDestroyedEffectId is not -1.
		/// </summary>
		public Transform onDestroyedEffectAnchor;

		public Transform skillEffectAnchor;

		/// <summary>
		/// Anchor for the OnAttack effect when onAttackEffectAnchors is empty, and, when set, the
		/// projectile anchor for buildings that fire projectile prefabs.
		/// </summary>
		public Transform effectAnchor;

		public AttackTargetType buildingType;

		public Animation OnDestroyAnimation;

		public AnimationShader animationShader;

		public Transform SkillEffectAnchor
		{
			get{
				return this.skillEffectAnchor;
			}
			set{
				this.skillEffectAnchor = value;
			}
		}

		/// <summary>
		/// Added to every non-zero range bound read from BuildingVO, while a bound of 0 stays 0:
		/// DetectionRange [0, 6] gives the detector 0 to 6.5.
		/// </summary>
		private const float BUILDING_RANGE_OFFSET = 0.5f;

		public int OnAttackEffectId
		{
			get { return this.BuildingVO.OnAttackEffectId; }
		}

		public int OnDestroyedEffectId
		{
			get { return this.BuildingVO.OnDestroyedEffectId; }
		}

		public BuildingVO BuildingVO { get; set; }

		public AttackTargetType AttackTargetType
		{
			get{ return BuildingVO.BuildingTemplate.AttackTargetType; }
		}

		/// <summary>
		/// Despite its name, this reads and writes onAttackedEffectAnchor, the anchor for damage
		/// received, not the onAttackEffectAnchors list.
		/// </summary>
		public Transform OnAttackEffectAnchor
		{
			get{
				return this.onAttackedEffectAnchor;
			}

			set{
				this.onAttackedEffectAnchor = value;
			}
		}

		//good practice : if it's a Transform and serialized and the transform is passed to another object
		//do not make the transform property and serialized field private
		//the game object and transform may not be null or not exist anymore when trying to access them externally
		public Transform EffectAnchor
		{
			get{
				return this.effectAnchor;
			}
			set{
				this.effectAnchor = value;
			}
		}

		/// <summary>
		/// Awake this instance. Get all components here
		/// </summary>
		void Awake()
		{
			animationShader = GetComponent<AnimationShader>();
			// InitComponents subscribes the shake handler only if this was found, so Awake has to
			// run before InitComponents.
			shakeStaticGO = GetComponent<ShakeStaticGO>();
		}


		/// <summary>
		/// Throws if buildingVO is null. stoneList and stonesLevel are optional, and each stone is
		/// passed to AddStone with the same level. Defensive and offensive components are fetched
		/// through GetOrCreateComponent, and the other components are looked up on this object.
		/// </summary>
		public void InitComponents(BuildingVO buildingVO, IList<StoneVO> stoneList = null, int stonesLevel = -1)
		{
			if (buildingVO != null)
			{
				this.BuildingVO = buildingVO;
				float attackRangeOffset = 0;
                this.buildingType = this.BuildingVO.BuildingTemplate.AttackTargetType;
                if (stoneList != null) {
					foreach (StoneVO stoneVO in stoneList) {
						this.AddStone(stoneVO, stonesLevel);
					}
                }

				#region DetectorComponent
				// Detector setup needs at least two entries in both DetectionRange and
				// AttackRange, with index 0 as the minimum and 1 as the maximum. Otherwise the
				// detector is not touched and the effects scale stays 0. A building with ranges
				// but no IDetectorComponent throws.
				if (this.BuildingVO.DetectionRange.Count > 1 && this.BuildingVO.AttackRange.Count > 1)
				{
					IDetectorComponent detectorComponent = GetComponent<IDetectorComponent>();
					if (detectorComponent != null)
					{
						float minRangeDetect = this.BuildingVO.DetectionRange[0];
						float maxRangeDetect = this.BuildingVO.DetectionRange[1];
						float minRangeAttack = this.BuildingVO.AttackRange[0];
						float maxRangeAttack = this.BuildingVO.AttackRange[1];
						// The effects scale takes the raw maximum attack range before the offset:
						// AttackRange [2, 4] gives a scale of 4, while the detector receives 2.5
						// to 4.5.
						attackRangeOffset = maxRangeAttack;

						minRangeDetect = (minRangeDetect == 0) ? 0 : minRangeDetect + BUILDING_RANGE_OFFSET;
						maxRangeDetect = (maxRangeDetect == 0) ? 0 : maxRangeDetect + BUILDING_RANGE_OFFSET;

						minRangeAttack = (minRangeAttack == 0) ? 0 : minRangeAttack + BUILDING_RANGE_OFFSET;
						maxRangeAttack = (maxRangeAttack == 0) ? 0 : maxRangeAttack + BUILDING_RANGE_OFFSET;

						// Slot 0 holds the detection range and slot 1 the attack range; the AOE
						// emitter below reads slot 1.
						detectorComponent.SetDetectionRange(0, new DetectionRange(minRangeDetect, maxRangeDetect));
						detectorComponent.SetDetectionRange(1, new DetectionRange(minRangeAttack, maxRangeAttack));
						detectorComponent.TagFilter.AddFilterByNames(this.BuildingVO.BuildingTemplate.DetectionTags);
					}
					else
					{
						throw new System.Exception("Unable to get or cast the Detection Component");
					}
				}
				#endregion

				#region DetectableComponent
				// Every detectable in the hierarchy is switched on and tagged with the template's
				// detectable tags, so detectors whose filters match can find the building.
				IDetectableComponent[] detectableComponents = GetComponentsInChildren<IDetectableComponent>();
				if (detectableComponents != null)
				{
					for (int i = 0; i < detectableComponents.Length; i++)
					{
						detectableComponents[i].IsActive = true;
						detectableComponents[i].TagList.AddTagByNames(this.BuildingVO.BuildingTemplate.DetectableTags);
					}
				}
				#endregion

				#region DefensiveComponent
				// Health of 0 or less means no defensive component is configured, so neither the
				// destruction nor the shake handler gets hooked.
				if (this.BuildingVO.Health > 0)
				{
                    IDefensiveComponent defensiveComponent = this.GetOrCreateComponent<IDefensiveComponent, DefensiveComponent>();
					defensiveComponent.MinimumAmount = 0;
					// Cleared first so that a component fetched from the object carries only this
					// template's detectable tags.
					defensiveComponent.TagList.Clear();
					defensiveComponent.TagList.AddTagByNames(this.BuildingVO.BuildingTemplate.DetectableTags);
                    // During the first-time user experience the tutorial manager is asked for this
                    // template's health value; in both branches the building starts at full
                    // health.
                    if (playerModel.UserStatus == UserStatus.InFTUE)
                    {
                        float health = tutorialManager.GetStatsOverride(StatsOverrideType.Building, StatsOverrideField.Health, this.BuildingVO.BuildingTemplateId, this.BuildingVO.Health);
                        defensiveComponent.MaximumAmount = health;
                        defensiveComponent.Amount = health;
                    }
					else
					{
                        defensiveComponent.MaximumAmount = this.BuildingVO.Health;
                        defensiveComponent.Amount = defensiveComponent.MaximumAmount;
					}
                    // The OnReceived subscription depends on shakeStaticGO, and the destroyed
                    // handler checks the same field, so it removes exactly what was added here.
                    defensiveComponent.OnDestroyed += DefensiveComponent_OnDestroyed;

					if (shakeStaticGO != null)
					{
						defensiveComponent.OnReceived += DefensiveComponent_OnReceived;
					}
				}
				#endregion

				#region EffectComponent
				// Effects are set up only when an EffectComponent exists; each InstantiatePool
				// call gives the number of instances for that effect id.
				EffectComponent effect = this.GetComponent<EffectComponent>();
				if (effect != null)
				{
					visualEffectManager.InstantiatePool(this.BuildingVO.OnAttackEffectId, 1);
					visualEffectManager.InstantiatePool(this.BuildingVO.OnDestroyedEffectId, 1);

					// Projectile effect pools are sized from the template's entry for this level,
					// so a level that fires 3 projectiles per emission gets 3 instances each of
					// the attack, damage and trail effects.
					if ((this.BuildingVO.BuildingTemplate.Projectile != null))
					{
						//Create on attack pool
                        BuildingVO buildingVOLevel = buildingVO.BuildingTemplate.Levels[buildingVO.Level];
                        visualEffectManager.InstantiatePool(this.BuildingVO.BuildingTemplate.Projectile.OnAttackEffectId, buildingVOLevel.NumberOfProjectilesByEmission);
						visualEffectManager.InstantiatePool(this.BuildingVO.BuildingTemplate.Projectile.OnDamageEffectId, buildingVOLevel.NumberOfProjectilesByEmission);
						visualEffectManager.InstantiatePool(this.BuildingVO.BuildingTemplate.Projectile.TrailEffectId, buildingVOLevel.NumberOfProjectilesByEmission);
						if (buildingVO.BuildingTemplate.Projectile.PrefabAssetId == -1)
						{
							//offensive component does not create projectile, we need to call the ondamageeffect manually instead
							effect.AddOrUpdateEffect(VisualEffectActions.OnDamageToGive, this.BuildingVO.BuildingTemplate.Projectile.OnDamageEffectId, false, null, false, true);
						}
					}

					// An effect id of -1 means no effect is registered for that action.
					if (this.BuildingVO.OnAttackEffectId != -1)
					{
						if (onAttackEffectAnchors.Count == 0)
						{
							effect.AddOrUpdateEffect(VisualEffectActions.OnAttack, this.BuildingVO.OnAttackEffectId, true, effectAnchor, true, true);
						}
						else 
						{
							if (onAttackEffectAnchors.Count >= 1)
							{
								effect.AddOrUpdateEffect(VisualEffectActions.OnAttack, this.BuildingVO.OnAttackEffectId, true, onAttackEffectAnchors[0], true, true);
							}

							if (onAttackEffectAnchors.Count >= 2)
							{
								effect.AddOrUpdateEffect(VisualEffectActions.OnAttackSecondary, this.BuildingVO.OnAttackEffectId, true, onAttackEffectAnchors[1], true, true);
							}
						}
					}

					if (this.BuildingVO.OnDestroyedEffectId != -1)
					{
						effect.AddOrUpdateEffect(VisualEffectActions.OnDestruction, this.BuildingVO.OnDestroyedEffectId, false, onDestroyedEffectAnchor, true, true);
					}
						
					effect.Init(onTargetedAnchor);

					effect.AddOrUpdateEffect(VisualEffectActions.OnDamageToReceive, 0, true, onAttackedEffectAnchor, true, true);
					effect.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied, 0, true, skillEffectAnchor, true, true);

					effect.EffectsScale = attackRangeOffset;
				}
				#endregion

				#region OffensiveComponent
				// Only a positive attack value creates an offensive setup. A projectile with a
				// prefab gets a projectile-firing component; without one, the setup follows
				// AttackType.
				if (this.BuildingVO.AttackValue > 0)
				{
                    IOffensiveComponent offensiveComponent;
					if (this.BuildingVO.BuildingTemplate.Projectile != null && this.BuildingVO.BuildingTemplate.Projectile.PrefabAssetId != -1)
					{
                        offensiveComponent = this.GetOrCreateComponent<IOffensiveComponent, OffensiveComponent>();
						offensiveComponent.Auto = true;
						if (effectAnchor != null)
						{
							offensiveComponent.ProjectileAnchor = this.effectAnchor;
						}

						// The instancier receives this building's projectile stats and this object
						// as shared information; the loaded prefab then becomes its Original.
						ProjectileInstancier.Init(this.BuildingVO.ToProjectileStatsVO(), this);
						offensiveComponent.Instancier = this.ProjectileInstancier;

						offensiveComponent.ProjectilePrefab = this.resourcesManager.GetResourceById<GameObject>(this.BuildingVO.BuildingTemplate.Projectile.PrefabAssetId);
						this.ProjectileInstancier.Original = offensiveComponent.ProjectilePrefab;

					}
					else
					{
						switch (this.BuildingVO.BuildingTemplate.AttackType)
						{
							case AttackType.AOE:
								{
                                    offensiveComponent = this.GetOrCreateComponent<IOffensiveComponent, OffensiveComponent>() as OffensiveComponent;
									offensiveComponent.Auto = true;
									offensiveComponent.AOE = true;
									offensiveComponent.AOEMultiplier = this.BuildingVO.AOEMultiplier;

                                    // The emitter works on detector slot 1, the attack range set
                                    // earlier.
                                    IAOEEmitterComponent aoeEmitter = this.GetOrCreateComponent<IAOEEmitterComponent, BriroTiaAOEEmitter>();
                                    aoeEmitter.DetectorRangeId = 1;
                                    offensiveComponent.AOEEmitter = aoeEmitter;
								}

								break;

							// NearestEnemy and any unlisted type get a component without Auto or
							// AOE being set here.
							case AttackType.NearestEnemy:
							default:
								{
                                    offensiveComponent = this.GetOrCreateComponent<IOffensiveComponent, OffensiveComponent>();
								}

								break;
						}

					}

					// These settings apply in every branch: the tag filter is reset to the
					// detection tags and ProjectilesCount is set to -1.
					offensiveComponent.TagFilter.Clear();
					offensiveComponent.TagFilter.AddFilterByNames(this.BuildingVO.BuildingTemplate.DetectionTags);

					offensiveComponent.ProjectilesCount = -1;
					offensiveComponent.Rate = this.BuildingVO.AttackRate;
					offensiveComponent.Delay = this.BuildingVO.AttackDelay;

					// The attack value is stored negated in amount slot 0, so an attack of 12
					// becomes -12; the tutorial override applies only during the first-time user
					// experience.
					if (playerModel.UserStatus == UserStatus.InFTUE)
					{
                        float attackValue = tutorialManager.GetStatsOverride(StatsOverrideType.Building, StatsOverrideField.AttackValue, this.BuildingVO.BuildingTemplateId, this.BuildingVO.AttackValue);
                        offensiveComponent.SetAmount(0, -attackValue);
					}
					else
					{
                        offensiveComponent.SetAmount(0, -this.BuildingVO.AttackValue);
					}

					// Read from BuildingVO itself, while the effect pools above were sized from
					// the template's level entry.
					offensiveComponent.NumberOfProjectilesByEmission = this.BuildingVO.NumberOfProjectilesByEmission;
				}

				#endregion
				//passive skill
				InitPassiveSkill();
			}
			else
			{
				throw new System.Exception("Unable to init the AI. The BuildingVO is null.");
			}
		}

		private ShakeStaticGO shakeStaticGO;

		/// <summary>
		/// Shakes the building on each hit; it is subscribed only when shakeStaticGO exists.
		/// </summary>
		private void DefensiveComponent_OnReceived(object sender, ReceiverComponentEventArgs e)
		{
			shakeStaticGO.StartShake();
		}

		/// <summary>
		/// Main and wall buildings switch off every detectable in their hierarchy; other buildings
		/// switch off only the detectable on the destroyed component's own object. The sender has
		/// to be the IDefensiveComponent that raised the event.
		/// </summary>
		private void DefensiveComponent_OnDestroyed(object sender, System.EventArgs e)
		{
			IDefensiveComponent defensiveComponent = sender as IDefensiveComponent;

			//if the building is the main or a wall and is completely destroyed, we need to disable all the detections
			if (this.BuildingVO.BuildingTemplate.AttackTargetType == AttackTargetType.Main || this.BuildingVO.BuildingTemplate.AttackTargetType == AttackTargetType.Wall)
			{
				IDetectableComponent[] detectableComponents = GetComponentsInChildren<IDetectableComponent>();
				if (detectableComponents != null)
				{
					for (int i = 0; i < detectableComponents.Length; i++)
					{
						detectableComponents[i].IsActive = false;
					}
				}

			}
			else
			{
				IDetectableComponent detectableComponent = defensiveComponent.gameObject.GetComponent<IDetectableComponent>();
				if (detectableComponent != null)
				{
					detectableComponent.IsActive = false;
				}
			}

			// Unsubscribing means a later destruction event from this component does not run this
			// handler again.
			defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;

			if (shakeStaticGO != null)
			{
				shakeStaticGO.StopShake();
				defensiveComponent.OnReceived -= DefensiveComponent_OnReceived;
			}
		}

		/// <summary>
		/// Returns whatever stats the instancier holds; only the projectile-prefab branch of
		/// InitComponents calls its Init.
		/// </summary>
		public ProjectileStatsVO GetProjectileStatsVO()
		{
			return ProjectileInstancier.ProjectileStatsVO;
		}

		/// <summary>
		/// Runs only when the template has a passive skill and the template's PrefabAssetId is not
		/// -1. The skill prefab is instantiated through the Zenject container so its injected
		/// fields are filled, and it is placed as a child at this building's origin. It is
		/// initialized with the building level after its effect pools are created.
		/// </summary>
		private void InitPassiveSkill()
		{
			if (this.BuildingVO.BuildingTemplate.passiveSkillVO != null && this.BuildingVO.BuildingTemplate.PrefabAssetId != -1)
			{
				// Instantiate passive skill prefab
				GameObject passiveSkillPrefab = this.resourcesManager.GetResourceById<GameObject>(this.BuildingVO.BuildingTemplate.passiveSkillVO.PrefabAssetId);
				if (passiveSkillPrefab != null)
				{
					GameObject passiveSkillGameObject = this.container.InstantiatePrefab(passiveSkillPrefab);
					if (passiveSkillGameObject != null)
					{
						passiveSkillGameObject.transform.SetParent(this.transform);
						passiveSkillGameObject.transform.localPosition = Vector3.zero;
						// A prefab without an IPassiveSkill stays parented but gets no pools and
						// no Init.
						IPassiveSkill passiveSkill = passiveSkillGameObject.GetComponent<IPassiveSkill>();
						if (passiveSkill != null)
						{
							visualEffectManager.InstantiatePool(this.BuildingVO.BuildingTemplate.passiveSkillVO.OnPassiveSkillEffectId, 1);
							for (int i = 0; i < this.BuildingVO.BuildingTemplate.passiveSkillVO.OnPassiveSkillAdditionalEffectId.Count; i++)
							{
								visualEffectManager.InstantiatePool(this.BuildingVO.BuildingTemplate.passiveSkillVO.OnPassiveSkillAdditionalEffectId[i], 1);
							}
							passiveSkill.Init(this.BuildingVO.BuildingTemplate.passiveSkillVO, this.BuildingVO.Level);
						}
					}
				}
			}
		}

		#region RagnaAI implementation

		public override void InitAI()
		{
		}

		public override void StartAI()
		{
		}

		public override void Reset()
		{
			Debug.LogError("Should implemented a reset");
		}
		#endregion
	}
}
