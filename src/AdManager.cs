using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour
{
    public static AdManager ad;

    public string adId;
    public bool isTest;

    private static BannerView banner;

    void Start()
    {
        ad = this;
    }

    /// <summary>
    /// Each call destroys the last banner, then creates and loads a new bottom SmartBanner. Test mode
    /// adds the "SIMULATOR" test device to the request; otherwise the request is plain.
    /// </summary>
    public void showBannerAd()
    {
        if(banner != null) banner.Destroy();
        if(isTest)
        {
            AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").Build();
            banner = new BannerView(adId, AdSize.SmartBanner, AdPosition.Bottom);
            banner.LoadAd(request);
        } else
        {
            AdRequest request = new AdRequest.Builder().Build();
            banner = new BannerView(adId, AdSize.SmartBanner, AdPosition.Bottom);
            banner.LoadAd(request);
        }
    }
}
