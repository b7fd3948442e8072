/*
 * Creates the GameSparks SDK object from a prefab and keeps it across scene loads.
 */
using UnityEngine;

namespace BriroTia
{
    public class PreloadingMediator : MonoBehaviour
    {
        // GameSparksManager.SwitchEnvironement finds the SDK object by this name.
        public static void SetupGameSparks(GameSparksUnity gameSparksPrefab)
        {
            GameSparksUnity gameSparks = Instantiate(gameSparksPrefab);
            gameSparks.name = "GameSparks";
            // Instantiate with no parent gives a root object, which DontDestroyOnLoad requires.
            DontDestroyOnLoad(gameSparks.gameObject);
        }
    }
}
