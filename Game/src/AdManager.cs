using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager {

	/// <summary>
	/// Each call builds a new bottom banner and loads one request into it.
	/// </summary>
	public static void ShowAd(){
		
		BannerView adMob = new BannerView( "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", AdSize.Banner, AdPosition.Bottom);
    	// ask Admob for AD
    	AdRequest request = new AdRequest.Builder().Build();
		// show banner AD
		adMob.LoadAd(request);
	}
}
