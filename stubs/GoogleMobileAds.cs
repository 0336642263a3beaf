// Stand-in for the Google Mobile Ads plugin: no ad network is reached; the banner prints its state.
namespace GoogleMobileAds.Api {

    public enum AdSize { Banner }

    public enum AdPosition { Bottom }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView {

        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request) { Set("loaded"); }
        public void Show() { Set("shown"); }
        public void Hide() { Set("hidden"); }
        public void Destroy() { Set("destroyed"); }

        void Set(string state) { System.Console.WriteLine("banner " + state); }
    }
}
