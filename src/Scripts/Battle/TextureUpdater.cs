using UnityEngine;

namespace BriroTia
{
    /** Dresses a building in the material of the battle's environment (one material per environment index) **/
    public class TextureUpdater : MonoBehaviour
    {
        [SerializeField] private Material[] environmentMaterials;

        public void Set(int environment)
        {
            if (environment < 0 || environment >= environmentMaterials.Length)
            {
                return;
            }
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
            {
                renderer.material = environmentMaterials[environment];
            }
        }
    }
}
