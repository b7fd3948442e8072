/*
 * Performs an attack in one of three ways, chosen in EmitToTarget. If a detector is set, every
 * detected defensive component other than this object receives the emission at once. Without a
 * detector or projectile prefab, it either applies an area emission through the AOE emitter's
 * detector or falls back to the base emission. Otherwise it spawns projectiles at a live target.
 * Auto-managed projectiles inherit this component's channel amounts, fly to the nearest impact
 * point, emit when their movement completes, and are then relayed, removed from the projectiles
 * dictionary and destroyed by the handlers below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zendenor
{
    /// <summary>
    /// A base implementation of IOffensiveComponent. The OffensiveComponent defined by default the emission as a impact emission ( more sophisticated Offensive Component could be 
    /// implemented to handle mutli-case of attack such bullet etc...).
    /// </summary>
    public class OffensiveComponent : EmitterComponent, IOffensiveComponent
    {
        #region Variables Declarations
        /// <summary>
        /// Stored as a GameObject; the Detector property looks up its IDetectorComponent on every
        /// read. While it is set, EmitToTarget takes the direct detection branch and never uses
        /// projectiles or the AOE emitter.
        /// </summary>
        [SerializeField]
        [Header("Detector")]
        [Tooltip("The detector used to validate the attack. The attack will be discarded if the specified detector is unable to detect at least one object with a defensive component. The detector must have a IDetectorComponent.")]
        private GameObject detector = null;

        /// <summary>
        /// Passed to Detector.InRange in the detection branch only; the AOE branch uses the AOE
        /// emitter's own range id instead.
        /// </summary>
        [SerializeField]
        [Tooltip("The detector range id used to validate the attack.")]
        private int detectorRangeId = 0;

        /// <summary>
        /// In the detection branch this picks the multiplier per receiver; in the no-prefab branch
        /// it chooses the AOE emitter over base.EmitToTarget.
        /// </summary>
        [SerializeField]
        [Header("AOE")]
        [Tooltip("Apply AOE ?")]
        private bool aoe = false;

        /// <summary>
        /// Raw value; reads should go through AOEMultiplier, which runs it through ComputeAlters.
        /// </summary>
        [SerializeField]
        [Tooltip("The multiplier applied to the ennemies around the inpact point")]
        private float aoeMultiplier = 1.0f;

        /// <summary>
        /// Only used when there is no detector, no projectile prefab and aoe is true. If no
        /// IAOEEmitterComponent is found, that path emits nothing and raises no event.
        /// </summary>
        [SerializeField]
        [Tooltip("The aoe emitter. The emitter must have a IAOEEmitterComponent.")]
        private GameObject aoeEmitter = null;

        /// <summary>
        /// Only consulted when detector is null; a null prefab sends emission to the AOE or base
        /// path instead.
        /// </summary>
        [SerializeField]
        [Header("Projectile")]
        [Tooltip("The projectile prefab to instantiate. If defined, the attack just instantiate and enable the projectile. Each managed projectile must implement the IProjectileComponent interface. Each non managed projectile must implement the IOwnableComponent interface.")]
        private GameObject projectilePrefab = null;

        /// <summary>
        /// Zero means none left: the next projectile emission raises OnNotEnoughProjectiles and
        /// stops. A negative value is never decremented, so it stays unlimited. A positive value
        /// drops by one per projectile actually instantiated.
        /// </summary>
        [SerializeField]
        [Tooltip("The number of projectiels available. Unlimited if less than 0.")]
        private int projectilesCount = 0;

        /// <summary>
        /// Also checked by Target_OnMinimumLimitReached, which clears the target only for
        /// auto-managed projectiles.
        /// </summary>
        [SerializeField]
        [Tooltip("If is set to true the projectile is managed and destroyed by the offensive component otherwise the projectile is just instancied and need to be managed manually. Each managed projectile must have a IProjectileComponent.")]
        private bool autoManagedProjectile = true;

        [SerializeField]
        [Tooltip("The projectile anchor.")]
        private Transform projectileAnchor = null;

        /// <summary>
        /// Upper bound per emission when the count is limited, e.g. ProjectilesCount 2 and 5 per
        /// emission sends 2; with an unlimited count all 5 are sent.
        /// </summary>
        [SerializeField]
        [Tooltip("The number of projectile wanted to be sent by emission.")]
        private int numberOfProjectilesByEmission = 0;

        /// <summary>
        /// When non-empty it overrides ProjectileAnchor, and projectile i uses anchor i modulo the
        /// list size, e.g. 3 anchors and 5 projectiles use anchors 0, 1, 2, 0, 1.
        /// </summary>
        [SerializeField]
        List<Transform> multipleProjectileAnchors = null;

        /// <summary>
        /// Dictionary of all currently launch projectiles
        /// </summary>
        private IDictionary<GameObject, IProjectileComponent> projectiles;
        #endregion Variables Declarations

        /// <summary>
        /// Raised after each decrement of a limited projectile count, not when ProjectilesCount is
        /// set directly.
        /// </summary>
        public event EventHandler OnProjectilesCountChanged;
        public event EventHandler OnNotEnoughProjectiles;

        /// <summary>
        /// Keeps exactly the current target subscribed to OnLimitReached so that reaching its limit
        /// can clear the target.
        /// </summary>
        public override IReceiverComponent Target
        {
            get
            {
                return base.Target;
            }
            set
            {
                // Captured before the base setter runs so the previous receiver can still be
                // unsubscribed.
                IReceiverComponent receiverComponent = this.Target;
                base.Target = value;
                if (receiverComponent != null && receiverComponent != value)
                {
                    receiverComponent.OnLimitReached -= Target_OnMinimumLimitReached;
                }
                // Reads back this.Target after the base setter, so it subscribes to whatever the
                // base actually stored.
                if (this.Target != null)
                {
                    this.Target.OnLimitReached += Target_OnMinimumLimitReached;
                }
            }
        }

        /// <summary>
        /// Unsubscribes itself first, so each subscription fires once. The target is cleared only
        /// when projectiles are auto-managed, the sender reports its minimum limit reached, and the
        /// sender is still the current target.
        /// </summary>
        private void Target_OnMinimumLimitReached(object sender, EventArgs e)
        {
            IReceiverComponent receiverComponent = sender as IReceiverComponent;
            receiverComponent.OnLimitReached -= Target_OnMinimumLimitReached;

            if (AutoManagedProjectile && receiverComponent.IsMinimumLimitReached && Target == receiverComponent)
            {
                // Goes through the Target setter, which also detaches the old receiver.
                Target = null;
            }
        }

        #region Setter & Getter
        /// <summary>
        /// Setting null detaches the detector GameObject, which moves later emissions out of the
        /// detection branch.
        /// </summary>
        public Zendenor.GamePlay.Components.Detection.IDetectorComponent Detector
        {
            get
            {
                return detector != null ? detector.GetComponent<Zendenor.GamePlay.Components.Detection.IDetectorComponent>() : null;
            }
            set
            {
                this.detector = value != null ? value.gameObject : null;
            }
        }

        public bool AOE
        {
            get
            {
                return aoe;
            }

            set
            {
                aoe = value;
            }
        }

        public IAOEEmitterComponent AOEEmitter
        {
            get
            {
                return aoeEmitter != null ? aoeEmitter.GetComponent<IAOEEmitterComponent>() : null;
            }

            set
            {
                this.aoeEmitter = value.gameObject;
            }
        }

        /// <summary>
        /// The getter applies AlterProperty.AOEMultiplier alterations from the base class; the
        /// setter stores the unaltered value.
        /// </summary>
        public float AOEMultiplier
        {
            get
            {
                return ComputeAlters(AlterProperty.AOEMultiplier, aoeMultiplier);
            }

            set
            {
                aoeMultiplier = value;
            }
        }

        public GameObject ProjectilePrefab
        {
            get
            {
                return projectilePrefab;
            }

            // A null value is ignored. The instancier is rebuilt only when it is the default
            // UnityGameObjectInstancier, so a custom instancier keeps its own prefab handling.
            set
            {
                if (value != null)
                {
                    projectilePrefab = value;
                    if (Instancier is UnityGameObjectInstancier<GameObject>)
                    {
                        Instancier = new UnityGameObjectInstancier<GameObject>(value);
                    }
                }
            }
        }

        public int ProjectilesCount
        {
            get
            {
                return projectilesCount;
            }

            // Raises no event; only EmitToTarget raises OnProjectilesCountChanged.
            set
            {
                projectilesCount = value;
                
            }
        }

        public Transform ProjectileAnchor
        {
            get
            {
                return projectileAnchor;
            }

            set
            {
                projectileAnchor = value;
            }
        }

        public int NumberOfProjectilesByEmission
        {
            get
            {
                return numberOfProjectilesByEmission;
            }

            set
            {
                numberOfProjectilesByEmission = value;
            }
        }

        public bool AutoManagedProjectile
        {
            get
            {
                return autoManagedProjectile;
            }

            set
            {
                autoManagedProjectile = value;
            }
        }

        /// <summary>
        /// Creates and destroys projectiles; Start builds a default one from ProjectilePrefab if it
        /// is still null.
        /// </summary>
        public IGameObjectInstancier<UnityEngine.GameObject> Instancier { get; set; }
        #endregion Setter & Getter

        #region Unity's methods

        /// <summary>
        /// Subclasses overriding Awake must call this, or the projectiles dictionary stays null and
        /// the projectile handlers will fail.
        /// </summary>
        protected virtual void Awake()
        {
            // Initialize the dictionary of launched projectiles
            projectiles = new Dictionary<GameObject, IProjectileComponent>();
        }

        /// <summary>
        /// Runs after Awake, so an Instancier assigned before the first frame is kept.
        /// </summary>
        void Start()
        {
            if (Instancier == null)
            {
                Instancier = new UnityGameObjectInstancier<GameObject>(ProjectilePrefab);
            }
        }

        /// <summary>
        /// Setting Target to null makes the setter unsubscribe from the receiver's OnLimitReached.
        /// </summary>
        protected virtual void OnDestroy()
        {
            Target = null;
        }
        #endregion Unity's Methods

        #region Public Methods
        /// <summary>
        /// Stops emission before the base reset, then resets and detaches the detector so later
        /// emissions no longer use the detection branch.
        /// </summary>
        public override void Reset()
        {
            this.Stop();
            base.Reset();
            if (Detector != null) 
            {
                this.Detector.Reset();
                this.Detector = null;
            }
        }
        #endregion Public Methods

        #region Internal Processing Methods

        /// <summary>
        /// Specific Impact Offensive Emission method
        /// </summary>
        protected override void EmitToTarget()
        {
            // Branch order matters: a detector wins over a projectile prefab, and the projectile
            // branch runs only with a prefab, no detector and a live target.
            if (Detector != null)
            {
                List<IReceiverComponent> receivers = new List<IReceiverComponent>();
                IList<Zendenor.GamePlay.Components.Detection.IDetectableComponent> detectables = Detector.InRange(detectorRangeId, true);
                if (detectables != null)
                {
                    for (int i = 0, count = detectables.Count; i < count; i++)
                    {
                        if (detectables[i] != null)
                        {
                            // The emitter never hits its own object even when it is inside the
                            // detector range.
                            if (detectables[i].gameObject == gameObject)
                            {
                                continue;
                            }
                            // Only objects with an IDefensiveComponent receive; unlike the AOE
                            // branch, no TagFilter check is applied here.
                            IDefensiveComponent defensive = detectables[i].gameObject.GetComponent<IDefensiveComponent>();
                            if (defensive != null) 
                            {
                                receivers.Add(defensive);
                                // Without AOE every receiver gets 1.0; with AOE the target gets
                                // 1.0 and others get AOEMultiplier, e.g. 0.5 gives the target full
                                // effect and each neighbour half.
                                defensive.Receive(this, !AOE ? 1.0f : (Target == defensive ? 1.0f : AOEMultiplier));
                            }
                        }
                    }
                }

                RaiseOnEmissionEvent();
                // No main receiver is reported in this branch, only the list.
                RaiseOnEmissionReceivedEvent(this, null, receivers);
                // The ended event is raised only when Rate equals Delay, the same test as in the
                // AOE branch.
                if (Rate == Delay)
                {
                    RaiseOnEmissionEndedEvent();
                }
            }
            else if (ProjectilePrefab == null)
            {
                if (aoe)
                {
                    if (AOEEmitter != null)
                    {
                        if (AOEEmitter.DetectorComponent != null)
                        {
                            // Counted once per area emission, before detection, even if nothing is
                            // in range.
                            currentEmissionAppliedCount++;
                            IList<Zendenor.GamePlay.Components.Detection.IDetectableComponent> detectables = AOEEmitter.DetectorComponent.InRange(AOEEmitter.DetectorRangeId, true);
                            List<IReceiverComponent> receivers = new List<IReceiverComponent>();
                            IReceiverComponent mainReceiver = null;

                            if (detectables != null)
                            {
                                for (int i = 0, count = detectables.Count; i < count; i++)
                                {
                                    if (detectables[i] != null)
                                    {
                                        if (detectables[i].gameObject == gameObject)
                                        {
                                            continue;
                                        }
                                        IDefensiveComponent defensive = detectables[i].gameObject.GetComponent<IDefensiveComponent>();

                                        // Receivers must carry a tag accepted by TagFilter.
                                        if (defensive != null && TagFilter.HasTag(defensive.TagList.Tags))
                                        {
                                            receivers.Add(defensive);
                                            if (defensive == Target)
                                            {
                                                // mainReceiver stays null unless the target is in
                                                // range and passes the tag filter.
                                                mainReceiver = defensive;
                                                defensive.Receive(this, 1.0f);
                                            }
                                            else
                                            {
                                                defensive.Receive(this, AOEMultiplier);
                                            }
                                        }
                                    }
                                }
                            }
                            RaiseOnEmissionEvent();
                            RaiseOnEmissionReceivedEvent(this, mainReceiver, receivers);
                            if (Rate == Delay)
                            {
                                RaiseOnEmissionEndedEvent();
                            }
                        }
                        else
                        {
                            Debug.LogError("Unable to apply the AOE Offensive Component: No IDetection Component available");
                        }
                    }
                }
                else
                {
                    base.EmitToTarget();
                }
            }
            else if (Target != null && !(Target is UnityEngine.Object && (UnityEngine.Object)Target == null))
            {
                if (ProjectilesCount != 0)
                {
                    // A negative count means unlimited, so the full per-emission number is used;
                    // otherwise it is capped by what remains.
                    int projectilesToSent = ProjectilesCount > 0 ? Math.Min(ProjectilesCount, NumberOfProjectilesByEmission) : NumberOfProjectilesByEmission;

                    for (int i = 0; i < projectilesToSent; i++)
                    {
                        Vector3 anchor = ProjectileAnchor != null ? ProjectileAnchor.position : transform.position;

                        if (multipleProjectileAnchors != null && multipleProjectileAnchors.Count > 0)
                        {
                            anchor = multipleProjectileAnchors[i % multipleProjectileAnchors.Count].position;
                        }

                        // Every projectile takes the emitter's rotation regardless of anchor.
                        GameObject projectile = Instancier.Instantiate(anchor, transform.rotation);
                        
                        if (projectile != null)
                        {
                            if (autoManagedProjectile)
                            {
                                IProjectileComponent projectileComponent = projectile.GetComponent<IProjectileComponent>();
                                if (projectileComponent != null)
                                {
                                    projectileComponent.SetOwner(this);

                                    // Guards against a duplicate key if the instancier hands back
                                    // an object already tracked.
                                    if (!projectiles.ContainsKey(projectile))
                                    {
                                        projectiles.Add(projectile, projectileComponent);
                                    }

                                    IOffensiveComponent projectileOffensiveComponent = projectileComponent.OffensiveComponent;
                                    if (projectileOffensiveComponent != null)
                                    {
                                        // Copies this component's amount for each channel the
                                        // projectile declares, so the projectile hits as hard as
                                        // its launcher.
                                        for (int j = 0; j < projectileOffensiveComponent.Channels.Count; j++)
                                        {
                                            projectileOffensiveComponent.SetAmount(projectileOffensiveComponent.Channels[j], GetAmount(projectileOffensiveComponent.Channels[j]));
                                        }
                                        // Subscribed before Target is set so the handlers are in
                                        // place before the projectile can emit.
                                        projectileOffensiveComponent.OnEmissionReceived += ProjectileOffensiveComponent_OnEmissionReceived;
                                        projectileOffensiveComponent.OnEmissionCancelled += ProjectileOffensiveComponent_OnEmissionCancelled;
                                        projectileOffensiveComponent.Target = Target;
                                    }
                                    else
                                    {
                                        Debug.LogError("The projectile AI must have a IOffensiveComponent Component");
                                    }

                                    IMovementComponent projectileMovementComponent = projectileComponent.MovementComponent;
                                    if (projectileMovementComponent != null)
                                    {
                                        projectileMovementComponent.OnMovementCompleted += ProjectileMovementComponent_OnMovementCompleted;
                                        // The impact point is chosen from the projectile's spawn
                                        // position, once, at launch.
                                        projectileMovementComponent.Target = new MovementTarget(FindNearestImpactPoint(projectileComponent.gameObject.transform.position));
                                        projectileMovementComponent.Move();
                                    }
                                    else
                                    {
                                        Debug.LogError("The projectile AI must have a IMovement Component");
                                    }
                                }
                                else
                                {
                                    Debug.LogError("The projectile AI must implement the IProjectileComponent Interface");
                                }
                            }
                            else
                            {
                                // Unmanaged projectiles only get their owner set; they are not
                                // tracked, relayed or destroyed here.
                                IOwnableComponent ownableComponent = projectile.GetComponent<IOwnableComponent>();
                                if (ownableComponent != null)
                                {
                                    ownableComponent.SetOwner(this);
                                }
                                else
                                {
                                    Debug.LogError("The projectile must implement the IOwnableComponent Interface");
                                }
                            }
                            // Counted per projectile, unlike the detection branches which count
                            // nothing or once per emission.
                            currentEmissionAppliedCount++;
                            // The projectile is instantiated. Decrease the available projectile if limited
                            if (ProjectilesCount > 0)
                            {
                                ProjectilesCount--;
                                RaiseProjectilesCountChangedEvent();
                            }
                            // OnEmission fires once per projectile launched, not once per
                            // emission.
                            RaiseOnEmissionEvent();
                        }
                        else
                        {
                            Debug.LogError("The instancier was unable to instantiate a projectile");
                            // Stops launching the rest of this emission; the count is not
                            // decremented for the failed projectile.
                            break;
                        }
                    }
                }
                else
                {
                    // Reached only when ProjectilesCount is exactly zero.
                    RaiseNotEnoughProjectilesEvent();
                    Stop();
                }
            }
        }

        /// <summary>
        /// Compute the closest point between the specified projectile position and the impact points on the defensive targets
        /// </summary>
        /// <param name="projectilePosition">The projectile position</param>
        /// <returns>The target impact point transform if defined and the target other defensive component otherwise, the target itself</returns>
        public Transform FindNearestImpactPoint(Vector3 projectilePosition)
        {
            // Assumes Target is not null; the only caller in this class checks it first. Falls
            // back to the target's own transform.
            Transform impactPoint = Target.gameObject.transform;
            if (Target is IDefensiveComponent)
            {
                IDefensiveComponent defensive = Target as IDefensiveComponent;
                var countImpactPoints = defensive.ImpactPoints.Count;
                if (countImpactPoints > 0)
                {
                    if (countImpactPoints == 1)
                    {
                        impactPoint = defensive.ImpactPoints[0];
                    }
                    else
                    {
                        // With several impact points the strict comparison keeps the first one on
                        // ties.
                        float minDistance = float.MaxValue;
                        for (int i = 0; i < defensive.ImpactPoints.Count; i++)
                        {
                            Transform transformImpactPoint = defensive.ImpactPoints[i];
                            float dist = Vector3.Distance(projectilePosition, transformImpactPoint.position);
                            if (dist < minDistance)
                            {
                                impactPoint = transformImpactPoint;
                                minDistance = dist;
                            }
                        }
                    }
                }
            }
            return impactPoint;
        }

        /// <summary>
        /// Called when a safe projectile has completed his movement. Start his emission.
        /// </summary>
        /// <param name="sender">The Movement component sender</param>
        /// <param name="e">Empty event args</param>
        private void ProjectileMovementComponent_OnMovementCompleted(object sender, EventArgs e)
        {
            // Also detaches the movement target so the finished projectile stops following it.
            if (sender is IMovementComponent)
            {
                IMovementComponent senderMC = sender as IMovementComponent;
                senderMC.OnMovementCompleted -= ProjectileMovementComponent_OnMovementCompleted;
                senderMC.Target = null;

                IProjectileComponent projectileComponent;
                // Only projectiles tracked in the dictionary are told to emit; others are ignored.
                if (projectiles.TryGetValue(senderMC.gameObject, out projectileComponent))
                {
                    IOffensiveComponent offensiveComponent = projectileComponent.OffensiveComponent;
                    offensiveComponent.Emit();
                }
            }
        }

        /// <summary>
        /// Called when the emitter received an successfull emission. Unregister to events and destroy the projectile.
        /// </summary>
        /// <param name="sender">The emitter</param>
        /// <param name="e">The event args</param>
        private void ProjectileOffensiveComponent_OnEmissionReceived(object sender, OnEmissionReceivedEventArgs e)
        {
            if (sender is IOffensiveComponent)
            {
                IOffensiveComponent senderOC = sender as IOffensiveComponent;
                senderOC.OnEmissionReceived -= ProjectileOffensiveComponent_OnEmissionReceived;
                senderOC.OnEmissionCancelled -= ProjectileOffensiveComponent_OnEmissionCancelled;

                // redirect the received event from the projectile offensive component
                // the projetile is the emitter not the IOffensiveComponent !
                this.RaiseOnEmissionReceivedEvent(e.Emitter, e.MainReceiver, e.Receivers);

                // Cleared before destruction so the target setter removes the projectile's
                // subscription to the receiver.
                senderOC.Target = null;

                // Removed from the dictionary before destruction so no stale key refers to a
                // destroyed object.
                projectiles.Remove(senderOC.gameObject);
                this.Instancier.Destroy(senderOC.gameObject);
            }
        }

        /// <summary>
        /// Called when the emitter cancelled the emission. Unregister to events and destroy the projectile.
        /// </summary>
        /// <param name="sender">The emitter</param>
        /// <param name="e">The event args</param>
        private void ProjectileOffensiveComponent_OnEmissionCancelled(object sender, EventArgs e)
        {
            // Same cleanup as the received handler, except that no emission event is relayed.
            if (sender is IOffensiveComponent)
            {
                IOffensiveComponent senderOC = sender as IOffensiveComponent;
                senderOC.OnEmissionReceived -= ProjectileOffensiveComponent_OnEmissionReceived;
                senderOC.OnEmissionCancelled -= ProjectileOffensiveComponent_OnEmissionCancelled;
                senderOC.Target = null;
                projectiles.Remove(senderOC.gameObject);
                this.Instancier.Destroy(senderOC.gameObject);
            }
        }


        /// <summary>
        /// Raised with empty args; listeners read ProjectilesCount for the new value.
        /// </summary>
        protected void RaiseProjectilesCountChangedEvent()
        {
            if (OnProjectilesCountChanged != null)
            {
                OnProjectilesCountChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised when a projectile emission finds a count of zero, just before Stop.
        /// </summary>
        protected void RaiseNotEnoughProjectilesEvent()
        {
            if (OnNotEnoughProjectiles != null)
            {
                OnNotEnoughProjectiles(this, EventArgs.Empty);
            }
        }
        #endregion Events
    }
}
