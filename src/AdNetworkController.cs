/*
 * Requests one interstitial in Start and shows it from the loaded event once IsLoaded confirms it;
 * a failed load, the ad closing or the user leaving the app each go to GoNext, which destroys the
 * ad and loads the scene named in the static NextScene.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

// Escena de anuncio entre escenas: muestra un intersticial y después carga NextScene.
public class AdNetworkController : MonoBehaviour {
	public static string NextScene;

	public string adUnitId = string.Empty;

	private InterstitialAd interstitial;

	void Start () {
		interstitial = new InterstitialAd(adUnitId);
		interstitial.OnAdLoaded += HandleOnAdLoaded;
		interstitial.OnAdFailedToLoad += (sender, args) => GoNext();
		interstitial.OnAdClosed += (sender, args) => GoNext();
		interstitial.OnAdLeavingApplication += (sender, args) => GoNext();
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	void HandleOnAdLoaded(object sender, EventArgs args) {
		if (interstitial.IsLoaded())
			interstitial.Show();
	}

	void GoNext() {
		interstitial.Destroy();
		SceneManager.LoadScene(NextScene);
	}
}
