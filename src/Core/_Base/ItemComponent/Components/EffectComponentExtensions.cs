using UnityEngine;

namespace BriroTia
{
    /** The effect settings under the names the units' AIs give them: played on its anchor, which keeps the effect's rotation **/
    public static class EffectComponentExtensions
    {
        public static void AddOrUpdateEffect(this EffectComponent effectComponent, VisualEffectActions visualEffectAction, int effectIndex, bool playAtStart, Transform effectAnchor, bool inheritRotation)
        {
            effectComponent.AddOrUpdateEffect(visualEffectAction, effectIndex, playAtStart, effectAnchor, inheritRotation);
        }
    }
}
