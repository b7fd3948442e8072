/*
 * Instance creates, on first read, a GameObject named "CoroutineHelper" that survives scene loads,
 * adds this component, and returns it; later reads return the same component.
 */
using UnityEngine;

namespace BriroTia
{
    public class CoroutineHelper : MonoBehaviour
    {
        private static CoroutineHelper instance;

        public static CoroutineHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("CoroutineHelper");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<CoroutineHelper>();
                }
                return instance;
            }
        }
    }
}
