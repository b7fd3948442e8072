using UnityEngine;

namespace BriroTia
{
    /** Sets the shader values of a unit's renderers (1 = fully visible, 0 = disintegrated) **/
    public class AnimationHeroShaders : MonoBehaviour
    {
        private const string Disintegration = "_Disintegration";

        public void SetDisintegration(float value)
        {
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
            {
                renderer.material.SetFloat(Disintegration, value);
            }
        }
    }
}
