// Stand-in for the Google Mobile Ads plug-in, not the plug-in: no ad is fetched or shown. The
// banner writes a line when it loads; an interstitial is loaded once LoadAd was called, and Show
// writes a line, uses the ad up and then raises OnAdClosed, as a player closing it would.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        private readonly string mAdUnitId;
        private readonly Enum mPosition;

        // AdPosition is among the plug-in's files that src/GoogleMobileAds holds, which this
        // project can't see, so the position comes in as any enum value.
        public BannerView(string adUnitId, AdSize adSize, Enum position)
        {
            mAdUnitId = adUnitId;
            mPosition = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("banner ad " + mAdUnitId + " loaded at the " + mPosition);
        }
    }

    public class InterstitialAd
    {
        private readonly string mAdUnitId;
        private bool mLoaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            mLoaded = true;
        }

        public bool IsLoaded()
        {
            return mLoaded;
        }

        public void Show()
        {
            Console.WriteLine("interstitial ad " + mAdUnitId + " shown and closed");
            mLoaded = false;
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            mLoaded = false;
        }
    }
}
