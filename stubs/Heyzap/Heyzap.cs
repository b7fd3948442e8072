// Stand-in for the Heyzap ads SDK (Heyzap): a plain rewarded ad that is fetched, shows, and reports it was watched.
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
            Report("incentivized_result_complete");
            Report("hide");
        }

        static void Report(string state) { listener?.Invoke(state, DefaultTag); }
    }
}
