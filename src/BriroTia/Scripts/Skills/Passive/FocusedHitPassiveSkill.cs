/*
 * Lowers the parent's Channels property at index 0 by the level's AttackValue once per shot, for
 * up to HitAmount shots. Each emission adds one Minus alter, so the reductions stack. The stop
 * event removes the Channels alters at index 0 and resets the count, so the next burst starts
 * fresh.
 */
using Zendenor;
using BattleSignal;
using GameSparks.Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System;

namespace BriroTia
{
    public class FocusedHitPassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public GameObject Target { get; private set; }
        public PassiveSkillsVO PassiveSkillVO { get; private set; }

        private IOffensiveComponent offensiveComponent;
        private int currentLevel;
        private int maxHit;
        private int nbHit;
        List<IAlter> listAlter = new List<IAlter>();

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            this.PassiveSkillVO = passiveSkillVO;
            this.currentLevel = currentLevel;
            this.nbHit = 0;

            offensiveComponent = this.transform.parent.GetComponent<IOffensiveComponent>();
            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmission += OffensiveComponent_OnEmission;
                offensiveComponent.OnEmitterStopped += OffensiveComponent_OnEmitterStopped;

                // maxHit is only set when the parent has an offensive component; otherwise it
                // stays 0 and no handler is subscribed.
                maxHit = passiveSkillVO.Levels[currentLevel].PassiveSkillStats.HitAmount;
            }
        }

        private void OffensiveComponent_OnEmission(object sender, EventArgs e)
        {
            // With HitAmount 3, shots 1 to 3 each add one alter, so the reduction reaches three
            // times AttackValue; later shots add nothing until the emitter stops.
            if (nbHit < maxHit)
            {
                Alter alter = new Alter(AlterProperty.Channels, 0, 0, AlterOperator.Minus, PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.AttackValue);
                listAlter.Add(alter);
                offensiveComponent.AddAlter(alter);

                nbHit++;
            }
        }

        private void OffensiveComponent_OnEmitterStopped(object sender, EventArgs e)
        {
            offensiveComponent.RemoveAllAlters(AlterProperty.Channels, 0);
            listAlter.Clear();

            nbHit = 0;
        }
    }
}
