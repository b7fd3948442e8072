using UnityEngine;
using Zendenor;
using Zendenor.Heimdall;

namespace BriroTia
{
    /// <summary>
    /// This is a Heimdall Action, it inherits from FSMActionData.
    /// Heimdall action are used when you need to express an action
    /// for a targeted object through the properties menu. Usually they
    /// are described by combo like "Do this on this target" where
    /// "this" is the properties you will expose through SerializeFields
    /// calls.
    /// </summary>
    public class StopAttack : FSMActionData
    {
        private IEmitterComponent emitterComponent;

        /// <summary>
        /// This is a constructor.
        /// </summary>
        public StopAttack()
            : base()
        {

        }

        public override void Act(GameObject target)
        {
            if (emitterComponent == null)
            {
                // Looked up on the first call and reused by later calls.
                emitterComponent = target.GetComponent<IEmitterComponent>();
            }

            // Stops through the emitter interface of the target object on every call.
            emitterComponent.Stop();
        }
    }
}
