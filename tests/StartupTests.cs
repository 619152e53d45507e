/*
 * Tests the consent screens, the gaze-driven VR privacy screen and the ad scenes by running each
 * scene with a script and checking the log and prefs. DataWith seeds saved prefs such as consent,
 * premium or the ad flag, so that each run starts in a chosen state.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Privacy consent, privacy in VR, the start-up ad and the ads between scenes.
public class StartupTests
{
	static string DataWith(string prefs)
	{
		string data = Play.NewData();
		File.WriteAllText(Path.Combine(data, "playerprefs.txt"), prefs);
		return data;
	}

	[Fact]
	public void PrivacyConsentIsStoredOrRemoved()
	{
		string data = Play.NewData();
		// Deny ends with the policy page opened and the app quitting, and no consent is saved.
		string output = Play.Run("Privacy", "press Terms\npress PrivacyPolicy\npress Deny\npress Accept\n", data);
		Assert.EndsWith("[url] https://www.studio.example/pages/en/privacyen.html\n[quit]\n", output);
		Assert.False(PlayerPrefs.HasKey("Privacy"));
		// Accepting moves on to the ad scene; a later run with stored consent skips the privacy
		// screen.
		Assert.Contains("[scene] Admod_Scene", Play.Run("Privacy", "press Accept\n", data));
		Assert.StartsWith("[scene] Privacy\nSystem language: es\n[scene] Admod_Scene", Play.Run("Privacy", "", data));
	}

	[Fact]
	public void GazeFillsTheBarsThenActsUnlessItLeaves()
	{
		string output = Play.Run("PrivacyVR", "look Accept\nwait 1\n");
		// After one second of gaze the bar and reticle are about half full, so a full gaze takes
		// about two seconds, as the 2.1 second run shows.
		Assert.InRange(GameObject.Find("Bar").transform.localScale.x, 0.4f, 0.6f);
		Assert.InRange(GameObject.Find("Reticle").GetComponent<Image>().fillAmount, 0.4f, 0.6f);
		// Each switch of gaze starts the fill again, so 1.5 seconds on each button never acts.
		output = Play.Run("PrivacyVR", "look Accept\nwait 1.5\nlook Deny\nwait 1\nlook Accept\nwait 1.5\n");
		Assert.DoesNotContain("[scene] Privacy\n", output);
		Assert.DoesNotContain("[scene] Menu", output);
		Assert.Contains("[scene] Menu\n", Play.Run("PrivacyVR", "look Accept\nwait 2.1\n"));
		Assert.Contains("[scene] Privacy\n", Play.Run("PrivacyVR", "look Deny\nkey Space\n"));
	}

	[Fact]
	public void StartUpAdShowsThenGoesToSplash()
	{
		Assert.EndsWith("[scene] Privacy\nSystem language: es\n", Play.Run("Admod_Scene", ""));
		// Without consent the ad scene goes to Privacy; with premium it goes to Splash without an
		// ad.
		Assert.EndsWith("[scene] Splash\nSystem language: es\n", Play.Run("Admod_Scene", "", DataWith("Privacy\t1\n_mvr_register_premium_\t1\n")));
		string output = Play.Run("Admod_Scene", "wait 0.52\nscreen\nwait 2\nscreen\nwait 1.5\n", DataWith("Privacy\t1\n"));
		Assert.Contains("[screen] LOADING.\n[screen] LOADING\n[ad] interstitial", output);
		Assert.EndsWith("[ad] closed\n[scene] Splash\nSystem language: es\n", output);
		// Setup swaps the ad unit id before the scene starts; the failed load still leads on to
		// Splash.
		output = Play.Run("Admod_Scene", "wait 4\n", DataWith("Privacy\t1\n"), setup: () => Scenes.AdUnitId = "");
		Assert.Contains("load failed\n[scene] Splash", output);
	}

	public class GoToAds : MonoBehaviour
	{
		public string adsScene;
		/// <summary>
		/// Sets the ads scene, then asks for an ad before Privacy.
		/// </summary>
		void Start() { GameConsts.Instance.AdsScene = adsScene; GameConsts.Ads("Privacy"); }
	}

	[Fact]
	public void AdsBetweenScenesLeadOnToTheNextScene()
	{
		Engine.RegisterScene("ToNext", 96, () => { Scenes.Common(); Scenes.Add<GoToAds>(Scenes.Obj("Go")); });
		Assert.Contains("[scene] ToNext\nSystem language: es\n[scene] Privacy", Play.Run("ToNext", ""));
		string data = DataWith("admod\t1\nPrivacy\t1\n");
		// The same data on both runs: the first Splash run shows the ad, the second does not.
		Assert.Contains("[scene] Admod_Scene", Play.Run("Splash", "", data));
		Assert.DoesNotContain("[scene] Admod_Scene", Play.Run("Splash", "", data));
	}
}
