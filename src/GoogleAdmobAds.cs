using UnityEngine;
using GoogleMobileAds.Api;
using System;
public class GoogleAdmobAds : MonoBehaviour
{

	private static BannerView bannerView;
	private static BannerView rectangleView;
	private static InterstitialAd interstitial;
	private static GoogleAdmobAds instanceObj;
	private static int intrstVskipCount=3;
	private static int intrstVskipCounter;
	private static string savedScene=string.Empty;
	public static bool isNoAds;
	void Awake()
	{
		instanceObj=this;
	}
	void Start()
	{
		if(rectangleView!=null) return;
		intrstVskipCounter = intrstVskipCount;
		
		isNoAds = GameDataScript.getNoAdsFlag();
		if (Debug.isDebugBuild)
			isNoAds = false;
		if(isNoAds) return;
		
		this.RequestRectangle();
		rectangleView.Hide();
		this.RequestInterstitial();
	}

	

	public static void ShowBannerAd()
	{

		if(isNoAds) return;

	}

	public static void HideBannerAd()
	{
		
		if(isNoAds) return;

	}


	public static void ShowRectangleAd()
	{
		if(isNoAds)
			return;
		if(rectangleView!=null)
		{
			rectangleView.Show();
	
		}

	}
	
	public static void HideRectangleAd()
	{
		if(isNoAds) return;
		if(rectangleView!=null)
		{
			rectangleView.Hide();
		}
		
		
	}


	public static void ShowInterstitialAd()
	{
		if(isNoAds) return;
		if(interstitial!=null)
		{
			if (interstitial.IsLoaded())
			{
				if(rectangleView!=null)
				{	
					rectangleView.Hide();
				}
				interstitial.Show();
			}
			else
			{
				print("Interstitial is not ready yet.");
			}
		}
		
	}



	private void RequestBanner()
	{
		if(isNoAds) return;
		
		#if UNITY_ANDROID
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "ca-app-pub-3940256099942544/2934735716";
		#else
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";
		#endif
		if(bannerView!=null)
		{
			return;
		}
		// Create a smart banner at the top of the screen.
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
		// Register for ad events.
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		bannerView.OnAdOpening += this.HandleAdOpened;
		bannerView.OnAdClosed += this.HandleAdClosed;
		bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}


	private void RequestRectangle()
	{
		if(isNoAds) return;
		#if UNITY_ANDROID
		string adUnitId = "YOUR_RECTANGLE_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "ca-app-pub-3940256099942544/2934735716";
		#else
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";
		#endif
		if(rectangleView!=null)
		{
			
			return;
		}
		// Create a medium rectangle at the top of the screen.
		rectangleView = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.Top);
		// Register for ad events.
		rectangleView.OnAdLoaded += this.HandleAdLoaded;
		rectangleView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		rectangleView.OnAdOpening += this.HandleAdOpened;
		rectangleView.OnAdClosed += this.HandleAdClosed;
		rectangleView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		// Load a banner ad.
		rectangleView.LoadAd(createAdRequest());
	}

	private void RequestInterstitial()
	{
		if(isNoAds) return;
		
		#if UNITY_ANDROID
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";  
		#elif UNITY_IPHONE
		string adUnitId = "ca-app-pub-3940256099942544/4411468910";
		#else
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";
		#endif
		
		// The closed one is let go before the next is made.
		if(interstitial!=null)
			interstitial.Destroy();
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);
		// Register for ad events.
		interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += this.HandleInterstitialOpened;
		interstitial.OnAdClosed += this.HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}

	
	// Create an ad request with test devices.
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
				.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.AddKeyword("game")
				.Build();
		
	}
	
	#region Smart Banner callback handlers
	
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	
	#endregion

	
	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		AudioListener.pause=false;
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{	
		HideBannerAd();

		AudioListener.pause=true;
		print("HandleInterstitialOpened event received");
	}
	
	public void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		ShowBannerAd();
		print("HandleInterstitialClosed event received");
		this.RequestInterstitial();
		AudioListener.pause=false;
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	#endregion
}
