// Plain stand-in of the Google Mobile Ads service (not its code): a banner request is only
// printed; nothing goes to the network and no ad is shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
        public override string ToString() => width + "x" + height;
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; this.size = size; this.position = position; }
        public void LoadAd(AdRequest request) => Debug.Log("Ad banner requested: " + adUnitId + " " + size + " at the " + position.ToString().ToLowerInvariant());
    }
}
