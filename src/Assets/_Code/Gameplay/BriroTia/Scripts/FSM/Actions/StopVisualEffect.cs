/*
 * Reads the effect that StartVisualEffect stored under the same effectVariableId and stops it. If
 * the lookup returns null, nothing happens.
 */
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class StopVisualEffect : FSMActionData
    {
        [SerializeField]
        private string effectVariableId;

        public StopVisualEffect() : base()
        {

        }

        public override void Act(GameObject target)
        {
            IVisualEffect visualEffect = FSM.GetVariable<IVisualEffect>(effectVariableId);

            if (visualEffect != null)
            {
                visualEffect.Stop();
            }
        }
    }
}
