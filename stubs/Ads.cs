// Stand-in for the Google Mobile Ads SDK (interstitials): an empty ad unit id fails to load, any other loads;
// Show prints that the ad shows, then the ad closes. Answers come a moment later, as from the network.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) => Engine.Later(3f, () => {
			if (string.IsNullOrEmpty(adUnitId)) {
				Engine.Out.WriteLine("[ad] no ad unit id: load failed");
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
			} else {
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
		});

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Engine.Out.WriteLine("[ad] interstitial " + adUnitId + " shows");
			Engine.Later(1f, () => { Engine.Out.WriteLine("[ad] closed"); OnAdClosed?.Invoke(this, EventArgs.Empty); });
		}

		public void Destroy()
		{
			loaded = false;
			OnAdLoaded = OnAdClosed = OnAdLeavingApplication = null;
			OnAdFailedToLoad = null;
		}
	}
}
