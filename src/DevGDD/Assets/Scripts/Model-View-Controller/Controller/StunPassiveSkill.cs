/*
 * Stuns the targets of the parent's attacks once every HitAmount emissions. Init preloads the stun
 * effect and subscribes to the parent offensive component's emission event. Each emission
 * increments a counter, and when the counter reaches the level's HitAmount, every receiver of that
 * emission gets a stun component, created on first use, which is then triggered. OnDestroy
 * detaches the handler.
 */
using Zendenor;
using BattleSignal;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class StunPassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public PassiveSkillsVO PassiveSkillVO { get; private set; }

        [Inject]
        private VisualEffectManager visualEffectManager;
        [Inject]
        private FloatingTextSignal floatingTextSignal;
        [Inject]
        private GameDataModel gameDataModel;

        private int currentLevel;
        private IOffensiveComponent offensiveComponent;

        /// <summary>
        /// Emissions counted since the last stun; reset in Init and after each stun.
        /// </summary>
        private int nbHitSinceLastStun = 0;
        
        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            this.PassiveSkillVO = passiveSkillVO;
            this.currentLevel = currentLevel;

            // Index 0 is also the stun effect used below, so the additional effect list must hold
            // at least one entry.
            this.visualEffectManager.InstantiatePool(this.PassiveSkillVO.OnPassiveSkillAdditionalEffectId[0], 1);

            nbHitSinceLastStun = 0;
            offensiveComponent = transform.parent.GetComponent<IOffensiveComponent>();
            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmissionReceived += OffensiveComponent_OnEmissionReceived;
            }
        }

        private void OffensiveComponent_OnEmissionReceived(object sender, OnEmissionReceivedEventArgs e)
        {
            nbHitSinceLastStun++;
            // With HitAmount 3, emissions 1 and 2 only add to the count and emission 3 stuns. A
            // HitAmount of 0 or 1 stuns on every emission.
            if (nbHitSinceLastStun >= PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.HitAmount)
            {
                if (e != null)
                {
                    Stun(e.Receivers);
                }
                // The counter is reset even when the event args are null, so that emission uses up
                // the count without stunning anyone.
                nbHitSinceLastStun = 0;
            }
        }

        private void Stun(IList<IReceiverComponent> receiverList)
        {
            if (receiverList != null)
            {
                for (int i = 0; i < receiverList.Count; i++)
                {
                    if (receiverList[i] != null)
                    {
                        var receiverGameObject = receiverList[i].gameObject;
                        var stuntSkillComponent = receiverGameObject.GetComponent<StuntSkillComponent>();
                        // The component is initialised only when it is first added. A receiver
                        // that already carries one keeps its earlier duration, effect and alter
                        // data and is simply triggered again.
                        if (stuntSkillComponent == null)
                        {
                            stuntSkillComponent = receiverGameObject.AddComponent<StuntSkillComponent>();
                            stuntSkillComponent.Target = receiverGameObject;
                            var alterVO = gameDataModel.Alters.Find(a => a.Id == 0);
                            stuntSkillComponent.Init(PassiveSkillVO.Levels[currentLevel].Duration, PassiveSkillVO.OnPassiveSkillAdditionalEffectId[0], alterVO, floatingTextSignal);
                        }
                        stuntSkillComponent.Alter();
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribing stops the parent's event from calling into this destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmissionReceived -= OffensiveComponent_OnEmissionReceived;
            }
        }
    }
}
