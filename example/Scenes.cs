// The scenes the code loads, laid out in code as their scene files would hold them (blank placeholder art).
// Tests reuse these builders through Host.Run.
using System;
using UnityEngine;
using UnityEngine.Events;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("Admod_Scene", 0, AdmodScene);
		Engine.RegisterScene("Privacy", 1, () => PrivacyScene(false));
		Engine.RegisterScene("PrivacyVR", 2, () => PrivacyScene(true));
		Engine.RegisterScene("Splash", 3, Splash);
		Engine.RegisterScene("RegistroSBS", 4, () => Registro(true));
		Engine.RegisterScene("RegistroNOSBS", 5, () => Registro(false));
		Engine.RegisterScene("Menu", 6, () => Menu(false));
		Engine.RegisterScene("MenuSBS", 7, () => Menu(true));
		Engine.RegisterScene("Ommi_Scene", 8, OmmiScene);
		Engine.RegisterScene("Promo", 9, Promo);
		Engine.RegisterScene("DemoBilling", 10, DemoBillingScene);
		Engine.RegisterScene("DemoAppTracking", 11, DemoAppTrackingScene);
	}

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
	{
		T c = go.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}

	public static GUIText Text(string name, Transform parent, string text, float x = 0.5f, float y = 0.5f)
	{
		GameObject go = Obj(name, parent, x, y);
		return Add<GUIText>(go, g => g.text = text);
	}

	/// <summary>A game Button: a GUITexture over the viewport rect (centre x, y; size w, h) with a child "Text" label.</summary>
	public static Button GameButton(string name, Transform parent, float x, float y, float w, float h, string label)
	{
		GameObject go = Obj(name, parent, x, y);
		go.transform.localScale = new Vector3(w, h, 1);
		Add<GUITexture>(go, g => g.texture = new Texture2D(1, 1));
		Text("Text", go.transform, label);
		return Add<Button>(go);
	}

	public static UnityEngine.UI.Button UIButton(string name, Transform parent, UnityAction onClick, string label = null)
	{
		GameObject go = Obj(name, parent);
		var b = Add<UnityEngine.UI.Button>(go);
		b.onClick.AddListener(onClick);
		if (label != null) Add<UnityEngine.UI.Text>(Obj("Text", go.transform), t => t.text = label);
		return b;
	}

	public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

	/// <summary>What every scene also holds: GameConsts, MVRConsts and MVRTranslations.</summary>
	public static void Common()
	{
		Add<GameConsts>(Obj("GameConsts"), c => { c.AdsScene = "Ommi_Scene"; c.MenuScene = "Menu"; c.GamePlayScene = "Menu"; });
		Add<MVRConsts>(Obj("MVRConsts"), c => c.MainMenuScene = "Menu");
		Add<MVRTranslations>(Obj("MVRTranslations"), t => { t.baseLanguage = "es"; t.defaultLanguage = "en"; });
	}

	/// <summary>A plain camera tagged MainCamera at the origin, looking along +z.</summary>
	public static Camera MainCamera(string name = "Main Camera")
	{
		GameObject go = Obj(name);
		go.tag = "MainCamera";
		return Add<Camera>(go);
	}
}
