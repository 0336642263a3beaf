/*
 * Keeps one bottom banner ad reachable through a static instance. Awake publishes the instance and
 * Start creates and loads the banner, so ShowAd, HideAd and DestroyAd can only work after Start
 * has run.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {
    
    public static AdManager instance;
    BannerView bannerView;

    void Awake () {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        bannerView = new BannerView("YOUR_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void ShowAd()
    {
        bannerView.Show();
        print("show ad");
    }

    public void HideAd()
    {
        bannerView.Hide();
        print("hide ad");
    }

    public void DestroyAd()
    {
        bannerView.Destroy();
    }
}
