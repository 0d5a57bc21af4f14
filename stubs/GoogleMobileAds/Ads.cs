// Stand-in for the Google Mobile Ads plugin (an ad service, not rebuilt): no network; an ad loads
// at once and raises OnAdLoaded; banners show and hide; an interstitial opens when shown and
// closes when the host's player closes it.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
		public static readonly AdSize MediumRectangle = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

	public abstract class Ad
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
		public readonly string AdUnitId;
		protected bool loaded;
		protected Ad(string adUnitId) { AdUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		protected void Opening() { if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty); }
		protected void Closed() { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); }
	}

	public class BannerView : Ad
	{
		public readonly AdSize Size;
		/// <summary>The banner created last; whether a banner is on screen.</summary>
		public static BannerView Latest { get; private set; }
		public bool Shown { get; private set; }
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { Size = adSize; Shown = true; Latest = this; }
		public void Show() { Shown = true; }
		public void Hide() { Shown = false; }
	}

	public class InterstitialAd : Ad
	{
		/// <summary>The interstitials created, latest last; the one on screen is Open.</summary>
		public static InterstitialAd Latest { get; private set; }
		public bool Open { get; private set; }
		/// <summary>Let go by the game: the service frees it.</summary>
		public bool Destroyed { get; private set; }
		public InterstitialAd(string adUnitId) : base(adUnitId) { Latest = this; }
		public void Destroy() { Destroyed = true; }
		public bool IsLoaded() { return loaded; }
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Open = true;
			Opening();
		}
		/// <summary>The player closes the ad.</summary>
		public void Close()
		{
			if (!Open) return;
			Open = false;
			Closed();
		}
	}
}
