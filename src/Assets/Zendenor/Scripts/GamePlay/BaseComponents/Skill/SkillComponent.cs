/*
 * Spawns a skill prefab at an anchor, gated by a cooldown measured with Time.timeSinceLevelLoad.
 * Apply records the activation time, raises the activated event, then either schedules
 * DestroySkill after Duration or calls it at once, and schedules the cooldown-elapsed event with
 * Unity's Invoke. SkillEventArgs carries the spawned skill object to handlers. Reset makes the
 * skill ready again and drops every event subscriber.
 */
using System;
using UnityEngine;

namespace Zendenor
{
    /// <summary>
    /// SkillEventArgs class provides the event args for item used and unused
    /// </summary>
    public class SkillEventArgs : EventArgs
    {
        /// <summary>
        /// The instantiated skill object at the time the event was raised.
        /// </summary>
        public GameObject skillActivated;

        public SkillEventArgs(GameObject skillActivated)
        {
            this.skillActivated = skillActivated;
        }
    }

    /// <summary>
    /// SkillComponent class provid an implementation for ISkillComponent
    /// </summary>
    public class SkillComponent : BaseItemComponent, ISkillComponent
    {
        #region Variables Declarations
        [Header("Skill")]
        [Tooltip("The skill prefab to instantiate. If defined, the component just instantiate and enable the prefab.")]
        [SerializeField]
        private GameObject skillPrefab;

        [Tooltip("The skill anchor.")]
        [SerializeField]
        private Transform skillAnchor;

        [Tooltip("The cooldown of the skill.")]
        [SerializeField]
        private float cooldown = 1.0f;

        [Tooltip("The duration of the skill. The skill will be automaticaly destroyed after the duration. If the duration is <= 0, the skill is applied and destroyed right after.")]
        [SerializeField]
        private float duration = 1.0f;
        #endregion Variables Declarations

        /// <summary>
        /// The lastTime the skill is used
        /// </summary>
        private float lastSkillTime = float.MinValue;

        /// <summary>
        /// The current skill activated
        /// </summary>
        public GameObject CurrentSkill { get; private set; }

        /// <summary>
        /// Called when a skill is activated
        /// </summary>
        public event EventHandler OnSkillActivated;
        /// <summary>
        /// Called when a skill is deactivated
        /// </summary>
        public event EventHandler OnSkillDeactivated;
        /// <summary>
        /// Called each time the skill cooldown is elapsed
        /// </summary>
        public event EventHandler OnSkillCooldownElapsed;


        #region Setter & Getter

        /// <summary>
        /// Get the remaining time before the skill can be activated again
        /// </summary>
        public float RemainingTime
        {
            // Goes negative once the cooldown has passed, e.g. cooldown 1 and used at 10: at 10.4
            // it is 0.6, at 12 it is -1. Before first use, the float.MinValue start time makes it
            // hugely negative.
            get
            {
                return Cooldown - (Time.timeSinceLevelLoad - lastSkillTime);
            }
        }

        /// <summary>
        /// RemainingTime clamped at zero, so 0 means the skill can be used.
        /// </summary>
        public float SkillReadiness
        {
            get
            {
                return Mathf.Max(0, RemainingTime);
            }
        }

        /// <summary>
        /// Get the skill cooldown
        /// </summary>
        public float Cooldown
        {
            get
            {
                return cooldown;
            }

            set
            {
                cooldown = value;
            }
        }

        /// <summary>
        /// Get the skill duration
        /// </summary>
        public float Duration
        {
            get
            {
                return duration;
            }

            set
            {
                duration = value;
            }
        }

        /// <summary>
        /// Get/Set the skill prefab
        /// </summary>
        public GameObject SkillPrefab
        {
            get
            {
                return skillPrefab;
            }

            // Unlike ProjectilePrefab, null is accepted here; Apply then refuses to activate.
            set
            {
                skillPrefab = value;
                if (Instancier is UnityGameObjectInstancier<GameObject>)
                {
                    Instancier = new UnityGameObjectInstancier<GameObject>(value);
                }
            }
        }

        /// <summary>
        /// Get/Set the skill anchor
        /// </summary>
        public Transform SkillAnchor
        {
            get
            {
                return skillAnchor;
            }

            set
            {
                skillAnchor = value;
            }
        }

        public IGameObjectInstancier<GameObject> Instancier
        {
            get;
            set;
        }
        #endregion Setter & Getter

        #region Unity's Methods

        /// <summary>
        /// Runs before any Apply call, so a default instancier exists unless one was injected
        /// earlier.
        /// </summary>
        protected virtual void Awake()
        {
            if (Instancier == null)
            {
                Instancier = new UnityGameObjectInstancier<GameObject>(this.SkillPrefab);
            }    
        }
        #endregion Unity's Methods

        #region Public Methods
        /// <summary>
        /// Apply the skill
        /// </summary>
        /// <returns>true if the skill is activated. Otherwise, false.</returns>
        public bool Apply()
        {
            if (Instancier != null)
            {
                // IsActive comes from the base item; an inactive item or a missing prefab silently
                // returns false.
                if (IsActive && SkillPrefab != null)
                {
                    var timeSinceLastSkillUsed = Time.timeSinceLevelLoad - lastSkillTime;

                    // Strict comparison: with cooldown 1 and last use at 10, Apply at exactly 11
                    // fails and succeeds just after.
                    if (timeSinceLastSkillUsed > Cooldown)
                    {
                        CurrentSkill = Instancier.Instantiate(SkillAnchor != null ? SkillAnchor.position : transform.position, transform.rotation);
                        if (CurrentSkill != null)
                        {
                            CurrentSkill.SetActive(true);
                            // The cooldown only starts on a successful instantiation.
                            lastSkillTime = Time.timeSinceLevelLoad;
                            RaiseOnSkillActivatedEvent();
                            if (Duration > 0)
                            {
                                // Invoke is called by method name, so renaming DestroySkill or
                                // RaiseOnSkillCooldownElapsedEvent breaks these schedules.
                                Invoke("DestroySkill", Duration);
                            }
                            else
                            {
                                DestroySkill();
                            }
                            this.Invoke("RaiseOnSkillCooldownElapsedEvent", cooldown);
                            return true;
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("The instancier must be initialized.");
            }
            return false;
        }

        /// <summary>
        /// Destroy the skill initialized
        /// </summary>
        private void DestroySkill()
        {
            // Raised before destruction so handlers still receive the live CurrentSkill object.
            // CurrentSkill is not cleared afterwards.
            RaiseOnSkillDeactivatedEvent();
            if (Instancier != null)
            {
                Instancier.Destroy(this.CurrentSkill);
            }
        }
        #endregion Public Methods

        #region Events

        private void RaiseOnSkillActivatedEvent()
        {
            if (OnSkillActivated != null)
            {
                // The sender is the GameObject, not this component.
                OnSkillActivated(gameObject, new SkillEventArgs(CurrentSkill));
            }
        }

        private void RaiseOnSkillDeactivatedEvent()
        {
            if (OnSkillDeactivated != null)
            {
                OnSkillDeactivated(gameObject, new SkillEventArgs(CurrentSkill));
            }
        }

        private void RaiseOnSkillCooldownElapsedEvent()
        {
            if (OnSkillCooldownElapsed != null)
            {
                OnSkillCooldownElapsed(gameObject, EventArgs.Empty);
            }
        }

        #endregion Events

        /// <summary>
        /// Sets the last use far in the past so the next Apply passes the cooldown at once, and
        /// removes all subscribers, including those added by other objects.
        /// </summary>
        public override void Reset()
        {
            lastSkillTime = float.MinValue;
            CurrentSkill = null;
            OnSkillActivated = null;
            OnSkillDeactivated = null;
            OnSkillCooldownElapsed = null; 
        }
    }
}
