/*
 * Stand-in for the mobile ad service, which this machine lacks: no network, no ads. A banner prints
 * when it is shown, hidden or destroyed. It is built with the game's scripts, as the ad plugin is in
 * Unity, since the banner's position is one of the plugin's own enums.
 */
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
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        private AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Console.WriteLine("banner shown: " + position);
        }

        public void Hide()
        {
            Console.WriteLine("banner hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("banner destroyed");
        }
    }

    /// The ways a purchase flow can end.
    public enum PurchaseResolutionType
    {
        Success,
        Failure,
        Cancelled
    }
}
