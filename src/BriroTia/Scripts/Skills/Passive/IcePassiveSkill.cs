/*
 * Applies a timed speed change to every unit hit by the parent's attack. Each receiver in the
 * emission-received event gets, or reuses, a SpeedOverTimeAlter component set up with the level's
 * duration and percentage, and each hit calls Alter on it.
 */
using Zendenor;
using BattleSignal;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class IcePassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public PassiveSkillsVO PassiveSkillVO { get; private set; }

        private int currentLevel;
        private Zendenor.IOffensiveComponent offensiveComponent;

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            this.PassiveSkillVO = passiveSkillVO;
            this.currentLevel = currentLevel;

            offensiveComponent = this.transform.parent.GetComponent<IOffensiveComponent>();
            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmissionReceived += OffensiveComponent_OnEmissionReceived;
            }
        }

        private void OffensiveComponent_OnEmissionReceived(object sender, OnEmissionReceivedEventArgs e)
        {
            if (e != null && e.Receivers != null)
            {
                // Every receiver listed in the event is handled, not only the emitter's target.
                for (int i = 0; i < e.Receivers.Count; i++) {
                    GameObject target = e.Receivers[i].gameObject;
                    SpeedOverTimeAlter speedOverTime = target.GetComponent<SpeedOverTimeAlter>();

                    // Setup runs only when the component is added, so repeated hits keep the
                    // duration and percentage of the first one and just call Alter again.
                    if (speedOverTime == null)
                    {
                        speedOverTime = target.AddComponent<SpeedOverTimeAlter>();
                        speedOverTime.Target = target;
                        speedOverTime.Init(PassiveSkillVO.Levels[currentLevel].Duration,
                                            PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.Percentage);
                    }

                    speedOverTime.Alter();
                }
            }
        }
    }
}
