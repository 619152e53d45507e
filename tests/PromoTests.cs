/*
 * Checks the translation loader against probe files written into the Resources folder, the promo
 * scene's spinning cube and face panels, and the app-tracking demo. Each test compares the tail or
 * parts of the run's log. Probe components added to registered scenes log what the scene itself
 * does not print.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Translations, the promo cube and the app-tracking demo.
public class PromoTests
{
	/// <summary>On P, logs the cube's last turn (degrees a second, axis) and its scale.</summary>
	public class CubeProbe : MonoBehaviour
	{
		Quaternion last = Quaternion.identity;
		void Update()
		{
			Transform cube = GameObject.Find("Cube").transform;
			// The turn since the last frame, computed every frame, so the value logged on P covers
			// only the frame in which P was pressed.
			Quaternion d = Quaternion.Inverse(last) * cube.localRotation;
			last = cube.localRotation;
			// For a unit rotation the angle is twice the arcsine of its vector part's length;
			// divided by the frame time, this gives degrees a second.
			double speed = 2 * Math.Asin(new Vector3(d.x, d.y, d.z).magnitude) * Mathf.Rad2Deg / Time.deltaTime;
			if (Input.GetKeyDown(KeyCode.P))
				Debug.Log($"spin {speed:F0} {(Math.Abs(d.y) > Math.Abs(d.x) ? "up" : "right")} scale {cube.localScale.x:F0}");
		}
	}

	[Fact]
	public void GazedFaceRevealsItsPanelAndLinksOpenAfterThePopup()
	{
		Engine.RegisterScene("PromoProbe", 120, () => { Scenes.Promo(); Scenes.Add<CubeProbe>(Scenes.Obj("Probe")); });
		string output = Play.Run("PromoProbe", "key P\nlook Sharks\nclick 960 540\nkey P\nwait 2.1\nscreen\nkey P\nwait 3\nscreen\n" +
			"press FinishSharks\nkey P\nscreen\npress OpenSharks\ntouch 10 10\npress ChangeRot\nkey P\nwait 5\nkey P\n");
		// The tail must match exactly, including each logged spin and scale, the screen dumps and
		// the opened link, so any change in timing or order fails.
		Assert.EndsWith("es\nspin 10 up scale 108\nspin 400 up scale 88\n[screen] Sharks 1\nspin 400 up scale 0\n" +
			"[screen] Sharks 1\n[screen] Sharks 2\n[screen] Sharks 3\n[screen] Sharks 4\n[screen] OK\nspin 10 up scale 108\n[screen] Dino\n[screen] Sharks\n[screen] Rot\n" +
			"[url] https://play.google.com/store/apps/details?id=com.BloompixStudios.HouseOfTerrorVRFree\nspin 10 right scale 108\nspin 10 up scale 108\n", output);
	}

	[Fact]
	public void AppTrackingDemoTracksItsStartAndGoesToBuildIndexOne()
	{
		// The three clicks end with the custom tracking event started and the Privacy scene
		// loaded.
		Assert.EndsWith("[track] CUSTOM started\n[scene] Privacy\nSystem language: es\n", Play.Run("DemoAppTracking", "click 300 170\nclick 1000 80\nclick 300 150\n"));
	}

	/// <summary>Logs a few texts and images of the language MVRTranslations loaded.</summary>
	public class TextProbe : MonoBehaviour
	{
		/// <summary>
		/// The last image name uses ?., so a null image gives an empty final field.
		/// </summary>
		void Start() => Debug.Log(string.Join("|", MVRTranslations.GetText("Próximamente"), MVRTranslations.GetText("Foto movida"),
			MVRTranslations.GetText("Conectando..."), MVRTranslations.GetText("Sin traducir"), MVRTranslations.GetText("Pronto"),
			MVRTranslations.GetImage("probe?").name, MVRTranslations.GetImage("probebase?")?.name));
	}

	static void TextScene(string baseLanguage, string language)
	{
		Scenes.Add<MVRTranslations>(Scenes.Obj("MVRTranslations"), t => { t.baseLanguage = baseLanguage; t.defaultLanguage = "en"; t.forceLanguage = language; });
		Scenes.Add<TextProbe>(Scenes.Obj("Probe"));
	}

	// texts.zz: a comment line, "Pronto" (positional: the first base line's key), "Foto movida" twice with "key##text".
	[Fact]
	public void TranslationFilesSkipCommentsMatchByPositionOrKeyAndLogDuplicates()
	{
		string resources = Path.Combine(AppContext.BaseDirectory, "Resources");
		string[] probes = { "texts.zz.txt", "probe.zz.png", "probe.en.png", "probebase.es.png" };
		try {
			// All probes start empty so the image lookups find files; the text file is then given
			// its lines.
			foreach (string probe in probes) File.WriteAllText(Path.Combine(resources, probe), "");
			File.WriteAllText(Path.Combine(resources, probes[0]), "## probe language\nPronto\nFoto movida##Foto{n}movida\nFoto movida##Foto borrosa");
			Engine.RegisterScene("TextsZZ", 121, () => TextScene("es", "zz"));
			Engine.RegisterScene("TextsZZBase", 122, () => TextScene("zz", "es"));
			string output = Play.Run("TextsZZ", "");
			Assert.Contains("File not found: mvrTexts.zz\n", output);
			// Forced zz: probe.zz exists, probebase has only an es file and falls back to it, keys
			// missing from texts.zz come back as given, and the later Foto movida line wins.
			Assert.Contains("Pronto|Foto borrosa|Conectando...|Sin traducir|Pronto|probe.zz|probebase.es\n", output);
			// Forced es: there is no probe.es, so probe resolves to probe.en through the default
			// language.
			output = Play.Run("TextsZZBase", "");
			Assert.Contains("[error] Duplicate key: Foto movida\n", output);
			// Positional Spanish lines against those base lines take their key: the last one wins.
			Assert.Contains("|Nueva foto en tu álbum. Te faltan {0}.\n\nMantén botón derecho\npara ver el álbum|Conectando...|Sin traducir|Próximamente|probe.en|probebase.es\n", output);
		} finally {
			// The probe files are removed even on failure, so later runs don't load them.
			foreach (string probe in probes) File.Delete(Path.Combine(resources, probe));
		}
	}
}
