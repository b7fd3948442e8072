using UnityEngine;

namespace BriroTia
{
    /** The feedback played where the player tapped the map to move the selected hero. **/
    public class ClickPositionController : MonoBehaviour
    {
        public void Play()
        {
            gameObject.SetActive(true);
            foreach (ParticleSystem particleSystem in GetComponentsInChildren<ParticleSystem>())
            {
                particleSystem.Play();
            }
        }
    }
}
