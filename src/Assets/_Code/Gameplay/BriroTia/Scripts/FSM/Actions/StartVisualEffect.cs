/*
 * Plays an effect of the configured type through the object's cached EffectComponent and stores
 * the returned effect under effectVariableId, where StopVisualEffect reads it.
 */
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class StartVisualEffect : FSMActionData
    {
        [SerializeField]
        private VisualEffectActions effectType;
        [SerializeField]
        private string effectVariableId;
        private EffectComponent effectComponent;

        public StartVisualEffect() : base()
        {

        }

        public override void Act(GameObject target)
        {
            if (effectComponent == null)
            {
                effectComponent = target.GetComponent<EffectComponent>();
            }

            IVisualEffect visualEffect = effectComponent.PlayEffect(effectType);

            // When PlayEffect returns null nothing is stored, so any value already held under that
            // id stays.
            if(visualEffect != null)
            FSM.StoreVariable(effectVariableId, visualEffect);
        }
    }
}
