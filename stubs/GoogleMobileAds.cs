// Stand-in for the banner-ad SDK's API (namespace GoogleMobileAds.Api). No network: loading a banner
// prints one line with the ad unit, size, position and test devices, and the player shows it on screen
// until it is destroyed.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdSize
    {
        SmartBanner
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        public List<string> testDevices = new List<string>();

        public class Builder
        {
            private AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                request.testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class BannerView
    {
        public static List<BannerView> shown = new List<BannerView>();

        public string adUnitId;
        private AdSize size;
        private AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            System.Console.WriteLine("Ad: unit " + adUnitId + ", size " + size + ", position " + position + ", test devices [" + string.Join(", ", request.testDevices) + "]");
            shown.Add(this);
        }

        public void Destroy()
        {
            shown.Remove(this);
        }
    }
}
