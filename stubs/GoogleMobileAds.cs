// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): banners and interstitials load and
// show at once; what was asked is counted and printed. No ad network is reached.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class BannerView
    {
        public static int requested;
        public static bool visible;
        readonly string id;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            requested++;
            visible = true;
            Debug.Log("[ads] banner " + id + " requested");
        }

        public void Show() => visible = true;
        public void Hide() => visible = false;
        public void Destroy() => visible = false;
    }

    public class InterstitialAd
    {
        public static int shown;
        readonly string id;
        bool loaded;

        public InterstitialAd(string adUnitId) { id = adUnitId; }

        /// <summary>
        /// The ad counts as loaded at once in this stub; the real SDK loads it over the network and
        /// reports through events.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            shown++;
            loaded = false;
            Debug.Log("[ads] interstitial " + id + " shown");
        }

        public void Destroy() => loaded = false;
    }
}
