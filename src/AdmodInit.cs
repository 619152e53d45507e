using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using MVR.BILLING;
using MVR.BILLING.API;

public class AdmodInit : MonoBehaviour
{
    protected InterstitialAd interstitial;
    public GameObject load_ads;
    public TextMesh textMesh;

    public string adUnitId = string.Empty;

    /// <summary>
    /// The first run, with no "Privacy" key, goes to the Privacy scene. After that, premium users
    /// go straight to Splash and everyone else gets an ad.
    /// </summary>
    private void Start()
    {
        // Show the privacy policy when the first time the player is executing the game.
        if (PlayerPrefs.HasKey("Privacy"))
        {
            // If the player have premium or pro version, goes to the Splash, else load the ad
            if (!MVRRegister.IsPremium)
                RequestRewardBasedVideoAd();
            else
                SceneManager.LoadScene("Splash");
        }
        else
            SceneManager.LoadScene("Privacy");        
    }

    /// <summary>
    /// Loads an interstitial, not a rewarded video. Every outcome (failed load, closed, left the
    /// app) ends on the Splash scene.
    /// </summary>
    private void RequestRewardBasedVideoAd()
    {
        interstitial = new InterstitialAd(adUnitId);
        // Called when an ad is loaded.
        this.interstitial.OnAdLoaded += this.HandleOnAdLoaded;
        // Called when an ad request has failed to load.
        this.interstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += this.HandleOnAdClosed;
        // Called when the ad will cause the user to leave the application.
        this.interstitial.OnAdLeavingApplication += this.HandleOnAdLeftApplication;

        // We now have to create an ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // attaching all the listeners before giving it to the load function so no events are missed. And loading the ad with the created request.
        this.interstitial.LoadAd(request);
    }

    /// <summary>
    /// Billing events are ignored here.
    /// </summary>
    public void OnBillingEvent(MVRBillingInfo info)
    {
        
    }

    // Called when an ad is ready to be shown.
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        // The ad is shown as soon as it loads. The load_ads indicator stays up until then, and
        // also stays up when loading fails.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            load_ads.SetActive(false);
        }
    }

    // Called when an ad request has failed to load.
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        interstitial.Destroy();
        SceneManager.LoadScene("Splash");
    }

    // Called when the ad is closed.
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        interstitial.Destroy();
        SceneManager.LoadScene("Splash");
    }

    // Called when the ad click caused the user to leave the application.
    public void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
        interstitial.Destroy();
        SceneManager.LoadScene("Splash");
    }
}
