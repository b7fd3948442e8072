/*
 * Abstract AI base that tracks a current defensive target and turns stones into stat alters on
 * other components of the same GameObject. SetCurrentTarget stores a new target and raises
 * OnSetCurrentTarget only when the reference actually changes, so repeated calls with the same
 * target raise nothing. AddStone creates the AlterByStones list on first use and picks the
 * component that matches the stone's AlterStat. It builds an Alter from the stone's value at the
 * given level, hands it to that component and records it in AlterByStones. Properties without a
 * handled case only log an error and add nothing.
 */
using Zendenor;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BriroTia
{
    public abstract class BriroTiaAI : BaseItemAI
    {
        public event EventHandler OnSetMainTarget;
        public event EventHandler OnSetCurrentTarget;

        public Vector3 MainTargetWalkPoint { get; set; }

        public Action OnSpawn;

        public IList<IAlter> AlterByStones { get; private set; }

        /// <summary>
        /// Changed only through SetCurrentTarget, so OnSetCurrentTarget subscribers see every
        /// change made by this class.
        /// </summary>
        public IDefensiveComponent CurrentTarget { get; private set; }

        public bool IsMovingOnPressed { get; set; }
        public bool IsAutoActivate { get; set; }

        public bool IsAIAutoPassiveActivated { get; set; }

        public abstract void Reset();

        /// <summary>
        /// The default of null clears the target; clearing a target that is already null raises
        /// nothing, because the reference comparison fails first.
        /// </summary>
        public virtual void SetCurrentTarget(IDefensiveComponent target = null)
        {
            if (target != CurrentTarget)
            {
                CurrentTarget = target;
                RaiseOnSetCurrentTarget();
            }
        }

        private void RaiseOnSetCurrentTarget()
        {
            // The null check avoids calling an event with no subscribers. The event args passed
            // are null, so handlers must read CurrentTarget from the sender.
            if (OnSetCurrentTarget != null)
            {
                OnSetCurrentTarget(this, null);
            }
        }

        public void AddStone(StoneVO stone, int level)
        {
            // The list is null until AddStone runs for the first time.
            if (AlterByStones == null)
            {
                AlterByStones = new List<IAlter>();
            }

            // Stays null for unhandled properties or a missing component, which keeps those cases
            // out of AlterByStones.
            IAlter alter = null;
            switch (stone.AlterStat)
            {
                case AlterProperty.NoProperty:
                    Debug.LogError("Don't use a real stone");
                    break;
                case AlterProperty.Custom:
                    Debug.LogError("alter not implemented");
                    break;
                case AlterProperty.Channels:
                    Debug.LogError("alter not implemented");
                    break;
                case AlterProperty.Damage:
                    EmitterComponent emitter = GetComponent<EmitterComponent>();
                    if (emitter != null)
                    {
                        // Levels is indexed by level directly, so level must be a valid index into
                        // it. The sign picks the operator and the magnitude is passed: -10 becomes
                        // RemovePercent 10 and 10 becomes AddPercent 10.
                        float val = stone.Levels[level];
                        if (val < 0)
                        {
                            alter = new Alter(AlterProperty.Channels, 0, 1, AlterOperator.RemovePercent, Mathf.Abs(val));
                        }
                        else
                        {
                            alter = new Alter(AlterProperty.Channels, 0, 1, AlterOperator.AddPercent, val);
                        }
                        emitter.AddAlter(alter);
                    }
                    break;
                case AlterProperty.AttackRate:
                    EmitterComponent emitterComponent = GetComponent<EmitterComponent>();
                    if (emitterComponent != null)
                    {
                        // The operators are the mirror of the damage case: -15 becomes AddPercent
                        // 15 and 15 becomes RemovePercent 15.
                        float rateValue = stone.Levels[level];
                        if (rateValue < 0)
                        {
                            alter = new Alter(AlterProperty.AttackRate, -1, 1, AlterOperator.AddPercent, Mathf.Abs(rateValue));
                        }
                        else
                        {
                            alter = new Alter(AlterProperty.AttackRate, -1, 1, AlterOperator.RemovePercent, rateValue);
                        }
                        emitterComponent.AddAlter(alter);
                    }
                    break;
                case AlterProperty.Delay:
                    Debug.LogError("alter not implemented");
                    break;
                case AlterProperty.SkillCooldown:
                    HeroSkillTriggerComponent skillTrigger = GetComponent<HeroSkillTriggerComponent>();
                    if (skillTrigger != null)
                    {
                        // The raw level value is always passed as a percentage to remove, with no
                        // sign handling, unlike the emitter cases above.
                        alter = new Alter(stone.AlterStat, -1, 1, AlterOperator.RemovePercent, stone.Levels[level]);
                        skillTrigger.AddAlter(alter);
                    }
                    break;
                case AlterProperty.AOEMultiplier:
                    Debug.LogError("alter not implemented");
                    break;
                case AlterProperty.MaximumAmount:
                    // MaximumAmount and MovementSpeed both add the raw level value as a
                    // percentage, on the receiver and movement components respectively.
                    ReceiverComponent rComp = GetComponent<ReceiverComponent>();
                    if (rComp != null)
                    {
                        alter = new Alter(stone.AlterStat, -1, 1, AlterOperator.AddPercent, stone.Levels[level]);
                        rComp.AddAlter(alter);
                    }
                    break;
                case AlterProperty.MovementSpeed:
                    BaseMovementComponent mComp = GetComponent<BaseMovementComponent>();
                    if (mComp != null)
                    {
                        alter = new Alter(stone.AlterStat, -1, 1, AlterOperator.AddPercent, stone.Levels[level]);
                        mComp.AddAlter(alter);
                    }
                    break;
                case AlterProperty.Range:
                    Debug.LogError("alter not implemented");
                    break;
                default:
                    Debug.LogError("alter not existing");
                    break;
            }

            // Only alters that were handed to a component are recorded.
            if (alter != null)
            {
                AlterByStones.Add(alter);
            }
        }
    }
}
