// Stand-in for the Heyzap ads SDK (Heyzap): a plain rewarded ad that is fetched, shows, and reports on a later frame that it was watched.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) { }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        const string DefaultTag = "default";
        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void Fetch()
        {
            available = true;
            Report("available");
        }

        public static bool IsAvailable() { return available; }

        public static void Show()
        {
            available = false;
            Report("show");
            new UnityEngine.GameObject("HeyzapAd") { hideFlags = UnityEngine.HideFlags.HideInHierarchy }.AddComponent<PlayingAd>();
        }

        static void Report(string state) { listener?.Invoke(state, DefaultTag); }

        // the ad plays over the game and reports that it was watched on a later frame
        class PlayingAd : UnityEngine.MonoBehaviour
        {
            void Update()
            {
                Report("incentivized_result_complete");
                Report("hide");
                Destroy(gameObject);
            }
        }
    }
}
