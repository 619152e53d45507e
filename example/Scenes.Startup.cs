// Start-up scenes: the ad at start, privacy consent (flat and VR), the splash with the viewer choice, the ad between scenes.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The ad unit id the ad scenes carry (the host's --ad-unit option).</summary>
	public static string AdUnitId = "ca-app-pub-3940256099942544/1033173712";

	static void AdmodScene()
	{
		Common();
		MainCamera();
		GameObject loading = Obj("load_ads");
		TextMesh text = Add<TextMesh>(Obj("LOADING", loading.transform), t => t.text = "LOADING");
		Add<anim_loading>(text.gameObject, a => a.textMesh = text);
		Add<AdmodInit>(Obj("AdmodInit"), a => { a.adUnitId = AdUnitId; a.load_ads = loading; a.textMesh = text; });
	}

	static void PrivacyScene(bool vr)
	{
		Common();
		Camera cam = MainCamera();
		Privacy privacy = Add<Privacy>(Obj("Privacy"), p => p.verify_privacity = !vr);
		Text("Title", privacy.transform, vr ? "Privacy (VR)" : "Privacy", 0.5f, 0.9f);
		if (!vr) {
			UIButton("Accept", privacy.transform, privacy.okprivacity, "Accept");
			UIButton("Deny", privacy.transform, privacy.denyprivacity, "Deny");
			UIButton("Terms", privacy.transform, privacy.openURlTerms, "Terms of use");
			UIButton("PrivacyPolicy", privacy.transform, privacy.openURlPrivacy, "Privacy policy");
			UIButton("PrivacyVR", privacy.transform, privacy.goScenePrivacyVr, "VR");
			return;
		}
		Add<MVRRayCaster>(cam.gameObject);
		GameObject reticle = Obj("Reticle", cam.transform, 0, 0, 1);
		Add<MVRRayCasterListenerProgressCircular>(reticle, p => p.ImgImage = Add<Image>(reticle));
		GazeButton("Accept", privacy.transform, -1.5f, 5, privacy.okprivacyvr);
		GazeButton("Deny", privacy.transform, 1.5f, 5, privacy.denyprovacyvr);
	}

	/// <summary>A UI button that the gaze clicks: a box collider, its MVRRayCasterListenerButton and a "Bar" progress child.</summary>
	public static GameObject GazeButton(string name, Transform parent, float x, float z, UnityEngine.Events.UnityAction onClick, float countdown = 2, float y = 0)
	{
		UnityEngine.UI.Button button = UIButton(name, parent, onClick, name);
		GameObject go = button.gameObject;
		go.transform.localPosition = new Vector3(x, y, z);
		Add<BoxCollider>(go, b => b.size = new Vector3(2, 1, 0.2f));
		Add<MVRRayCasterListenerButton>(go, l => { l.BtnButton = button; l.CountdownSet = countdown; });
		Add<MVRRayCasterListenerProgress>(Obj("Bar", go.transform, 0, -0.6f));
		return go;
	}

	static void Splash()
	{
		Common();
		MainCamera();
		Add<goToAd>(Obj("goToAd"));
		RegisterController(out MVRRegisterController controller);
		UIButton("Cardboard", controller.transform, controller.Cardboard, "Cardboard");
		UIButton("NoCardboard", controller.transform, controller.NoCardboard, "No Cardboard");
	}

	/// <summary>MVRRegisterController with its message, email and code fields and the go-next object (a button made
	/// by `button` (name, parent, onClick) that goes on to the next level, when given).</summary>
	public static GameObject RegisterController(out MVRRegisterController controller, System.Func<string, Transform, UnityEngine.Events.UnityAction, GameObject> button = null)
	{
		GameObject root = Obj("MVRRegisterController");
		controller = Add<MVRRegisterController>(root);
		controller.Message = Add<MVRUserMessage>(Text("Message", root.transform, "", 0.5f, 0.8f).gameObject);
		GameObject email = Obj("Email", root.transform);
		Add<InputField>(email);
		controller.RegisterInput = Add<MVRRegisterInput>(email);
		GameObject key = Obj("Code", root.transform);
		Add<InputField>(key);
		controller.InputKey = Add<MVRRegisterInputKey>(key);
		MVRRegisterController c = controller;
		controller.buttonGoNextLevel = button == null ? Obj("GoNext", root.transform) : button("GoNext", root.transform, () => c.GoToNextLevel());
		return root;
	}

	static void OmmiScene()
	{
		Common();
		MainCamera();
		GameObject ad = Obj("AdNetwork");
		Add<AdNetwork>(ad);
		Add<AdNetworkController>(ad, a => a.adUnitId = AdUnitId);
	}
}
