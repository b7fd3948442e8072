/*
 * Drives an Animator from item events. Movement start and end toggle Move, emission events toggle
 * Attack and AttackIdle, skill activation toggles Skill, and Speed follows either the movement
 * speed or the inverse of the attack rate. Movement handlers are hooked in Awake, and the
 * offensive and skill handlers in Start. isMoving and isAttacking record which loop is running, so
 * that later rate or speed changes update Speed only for that loop. Turning IsActive off or
 * enabling the component clears all four bools.
 */
using System;
using Zendenor;
using UnityEngine;
using UnityEngine.UI;
using Zendenor.GamePlay.Items;

namespace BriroTia
{
    public class AnimationComponent : BriroTiaBaseItemComponent
    {
        [SerializeField] private Animator animator;
        /// <summary>
        /// When set, each movement start writes a new random value between 0 and 1 to the
        /// RandomOffsetCycle parameter.
        /// </summary>
        [SerializeField] private bool doRandomOffsetCycle;

        private IMovementComponent movementComponent;
        private IOffensiveComponent offensiveComponent;
        private ISkillComponent skillComponent;

        private bool isMoving;
        private bool isAttacking;
        private bool haveStateAttackIdle;

        public override bool IsActive
        {
            get { return isActive; }
            set
            {
                // Reset runs only on a change from true to false; setting the same value again
                // does nothing.
                if (isActive != value)
                {
                    isActive = value;
                    if (isActive == false)
                    {
                        Reset();
                    }
                }
            }
        }

        private void Awake()
        {
            movementComponent = GetCachedItemComponent<IMovementComponent>();
            if (movementComponent != null)
            {
                movementComponent.OnMovementStarted += OnMovementStarted;
                movementComponent.OnMovementEnded += OnMovementEnded;
                movementComponent.OnMovementSpeedChanged += OnMovementSpeedChanged;
            }
            isMoving = false;
            isAttacking = false;
        }

        private void Start()
        {
            offensiveComponent = GetCachedItemComponent<IOffensiveComponent>();
            skillComponent = GetCachedItemComponent<ISkillComponent>();

            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmitterStarted += OnAttackStarted;
                offensiveComponent.OnEmissionStarted += OnAttackLoopStarted;
                offensiveComponent.OnEmissionEnded += OnAttackLoopEnded;
                offensiveComponent.OnEmissionRateChanged += OnAttackRateChanged;
                offensiveComponent.OnEmitterStopped += OnAttackLoopEnded;
            }

            if (skillComponent != null)
            {
                skillComponent.OnSkillActivated += OnSkillStarted;
                skillComponent.OnSkillDeactivated += OnSkillEnded;
            }
        }

        /// <summary>
        /// Unhooks the handlers added in Awake and Start when it is called.
        /// </summary>
        private void Destroy()
        {
            if (movementComponent != null)
            {
                movementComponent.OnMovementStarted -= OnMovementStarted;
                movementComponent.OnMovementEnded -= OnMovementEnded;
            }

            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmitterStarted -= OnAttackStarted;
                offensiveComponent.OnEmissionStarted -= OnAttackLoopStarted;
                offensiveComponent.OnEmissionEnded -= OnAttackLoopEnded;
                offensiveComponent.OnEmissionRateChanged -= OnAttackRateChanged;
                offensiveComponent.OnEmitterStopped -= OnAttackLoopEnded;
            }

            if (skillComponent != null)
            {
                skillComponent.OnSkillActivated -= OnSkillStarted;
                skillComponent.OnSkillDeactivated -= OnSkillEnded;
            }
        }

        /// <summary>
        /// Animator bools are cleared only if the animator is active, but the local flags are
        /// always cleared.
        /// </summary>
        private void OnEnable()
        {
            if (animator.isActiveAndEnabled)
            {
                animator.SetBool("Move", false);
                animator.SetBool("Attack", false);
                animator.SetBool("AttackIdle", false);
                animator.SetBool("Skill", false);
            }
            isAttacking = false;
            isMoving = false;
        }

        /// <summary>
        /// Emitter start raises only AttackIdle; Attack waits for OnAttackLoopStarted. This handler
        /// checks the component's own isActiveAndEnabled, not the animator's.
        /// </summary>
        private void OnAttackStarted(object sender, EventArgs e)
        {
            if (isActiveAndEnabled)
            {
                isAttacking = true;
                animator.SetBool("AttackIdle", true);
            }
        }

        private void OnAttackLoopStarted(object sender, EventArgs e)
        {
            if (animator.isActiveAndEnabled)
            {
                isAttacking = true;
                // Speed is the inverse of Rate: a Rate of 0.5 gives a Speed of 2, and a Rate of 2
                // gives 0.5.
                animator.SetFloat("Speed", 1f / offensiveComponent.Rate);
                animator.SetBool("AttackIdle", true);
                animator.SetBool("Attack", true);
            }
        }

        /// <summary>
        /// Hooked to both emission end and emitter stop, so either one drops both attack bools.
        /// </summary>
        private void OnAttackLoopEnded(object sender, EventArgs e)
        {
            if (animator.isActiveAndEnabled)
            {
                isAttacking = false;
                animator.SetBool("Attack", false);
                animator.SetBool("AttackIdle", false);
            }
        }

        private void OnAttackRateChanged(object sender, EventArgs e)
        {
            if (animator.isActiveAndEnabled && isAttacking)
            {
                animator.SetFloat("Speed", 1f / offensiveComponent.Rate);
            }
        }

        private void OnMovementStarted(object sender, EventArgs e)
        {
            if (animator.isActiveAndEnabled)
            {
                isMoving = true;
                // Movement and attack share the Speed parameter, so the loop that started last
                // sets it.
                animator.SetFloat("Speed", movementComponent.Speed);
                animator.SetBool("Move", true);
                if (doRandomOffsetCycle)
                {
                    animator.SetFloat("RandomOffsetCycle", UnityEngine.Random.Range(0f, 1f));
                }
            }
        }

        private void OnMovementEnded(object sender, EventArgs e)
        {
            if (animator.isActiveAndEnabled)
            {
                isMoving = false;
                if (animator != null && animator.isActiveAndEnabled)
                {
                    animator.SetBool("Move", false);
                }
            }
        }

        private void OnMovementSpeedChanged(object sender, EventArgs e)
        {
            // Ignored while not moving, so it leaves an attack-rate Speed untouched.
            if (animator.isActiveAndEnabled && isMoving)
            {
                animator.SetFloat("Speed", movementComponent.Speed);
            }
        }
        private void OnSkillStarted(object sender, EventArgs e)
        {
            if (animator.isActiveAndEnabled)
            {
                animator.SetBool("Skill", true);
            }
        }

        private void OnSkillEnded(object sender, EventArgs e)
        {
            if (animator.isActiveAndEnabled)
            {
                animator.SetBool("Skill", false);
            }
        }

        /// <summary>
        /// Does the same clearing as OnEnable. The IsActive setter calls it on deactivation.
        /// </summary>
        public override void Reset()
        {
            if (animator.isActiveAndEnabled)
            {
                animator.SetBool("Move", false);
                animator.SetBool("Attack", false);
                animator.SetBool("AttackIdle", false);
                animator.SetBool("Skill", false);
            }

            isAttacking = false;
            isMoving = false;
        }
    }
}
