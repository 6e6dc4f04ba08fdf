// Stand-in for the ad network's SDK that AdManager calls: ads load at once and print what they
// show. A rewarded ad reports that it was watched to the end, or that it failed where a test set
// RewardedAd.FailToShow.
using System;

namespace Ads
{
    public class BannerAd
    {
        private bool shown;

        public void Show()
        {
            shown = true;
            Console.WriteLine("ad: banner shown");
        }

        public void Hide()
        {
            if (shown)
            {
                Console.WriteLine("ad: banner hidden");
            }
            shown = false;
        }
    }

    public class InterstitialAd
    {
        public void Show() => Console.WriteLine("ad: interstitial shown");
    }

    public class RewardedAd
    {
        public static bool FailToShow;
        public event Action OnWatched;
        public event Action OnFailed;
        private bool loaded;

        public void Load() => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("ad: rewarded video " + (FailToShow ? "failed" : "watched to the end"));
            if (FailToShow)
            {
                OnFailed?.Invoke();
            }
            else
            {
                OnWatched?.Invoke();
            }
        }
    }
}
