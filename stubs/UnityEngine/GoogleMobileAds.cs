// Stand-in for the Google Mobile Ads plug-in (namespaces GoogleMobileAds and GoogleMobileAds.Api):
// no ad network, only the members that GoogleMobileAdsManager calls. An ad loads on the next engine
// frame and raises AdLoaded (an empty ad unit id fails to load); Show raises AdOpened, AdClosing and
// AdClosed. Each logs what it is given.
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds
{
	/// <summary>What a banner and an interstitial share: loading, showing and the six events.</summary>
	public class Ad
	{
		private readonly string adUnitId;
		private bool loaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		// Raised when the player follows an ad out of the game, which never happens here.
#pragma warning disable CS0067
		public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore CS0067

		protected Ad (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			Debug.Log (GetType ().Name + " LoadAd " + adUnitId);
			Engine.nextFrame.Add (() => {
				if (string.IsNullOrEmpty (adUnitId))
				{
					AdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
					return;
				}
				loaded = true;
				AdLoaded?.Invoke (this, EventArgs.Empty);
			});
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			Debug.Log (GetType ().Name + " Show " + adUnitId);
			AdOpened?.Invoke (this, EventArgs.Empty);
			AdClosing?.Invoke (this, EventArgs.Empty);
			AdClosed?.Invoke (this, EventArgs.Empty);
			loaded = false;
		}
	}
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class BannerView : Ad
	{
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) : base (adUnitId)
		{
			Debug.Log ("BannerView at " + position);
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd (string adUnitId) : base (adUnitId)
		{
		}
	}
}
