// The registration forms (side-by-side with the gaze keyboard, and flat with touch) and the billing demo.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The gaze keyboard's keys, each named by what it types; a last key "Del" removes a character.</summary>
	const string KeyChars = "abcdefghijklmnopqrstuvwxyz0123456789@._-";

	/// <summary>RegistroSBS (sbs: gaze buttons, fields typed by the gaze keyboard) or RegistroNOSBS (UI buttons,
	/// touch fields and MVRRegisterMenu's email box). Submit is the controller's virtualKey: it hides once mailed.</summary>
	static void Registro(bool sbs)
	{
		Common();
		Camera cam = MainCamera(sbs ? "Main Camera" : "Camera no-SBS");
		GameObject root = RegisterController(out MVRRegisterController controller, sbs
			? (n, p, a) => GazeButton(n, p, 3, 6, a, 1, -2)
			: (n, p, a) => UIButton(n, p, a, n).gameObject);
		GameObject email = controller.RegisterInput.gameObject, code = controller.InputKey.gameObject;
		if (!sbs) {
			controller.virtualKey = UIButton("Submit", root.transform, controller.Submit, "Submit").gameObject;
			UIButton("Activate", root.transform, controller.ActivateUser, "Activate");
			GameObject box = Obj("EmailBox", email.transform);
			Text("Title", box.transform, "Introduce tu email", 0.5f, 0.92f);
			Text("Text", box.transform, "Toca el recuadro y escribe tu email", 0.5f, 0.72f);
			controller.RegisterInput.EmailBox = Add<MVRRegisterMenu>(box, m => {
				m.leftButton = GameButton("Left", box.transform, 0.25f, 0.15f, 0.3f, 0.1f, "Cerrar");
				m.rightButton = GameButton("Right", box.transform, 0.75f, 0.15f, 0.3f, 0.1f, "Continuar");
				m.leftButton.enabled = m.rightButton.enabled = false;
			});
			return;
		}
		controller.virtualKey = GazeButton("Submit", root.transform, -3, 6, controller.Submit, 1, -2);
		GazeButton("Activate", root.transform, 0, 6, controller.ActivateUser, 1, -2);
		Add<MVRRayCaster>(cam.gameObject);
		GameObject reticle = Obj("Reticle", cam.transform, 0, 0, 1);
		Add<MVRRayCasterListenerProgressCircular>(reticle, p => p.ImgImage = Add<Image>(reticle));
		MVRVirtualKeyboard keyboard = Add<MVRVirtualKeyboard>(Obj("Keyboard", root.transform));
		for (int i = 0; i <= KeyChars.Length; i++) {
			string name = i < KeyChars.Length ? KeyChars[i].ToString() : "Del";
			GameObject key = UIButton(name, keyboard.transform, delegate { }).gameObject;
			key.transform.localPosition = new Vector3(-2.7f + i % 10 * 0.6f, 1.8f - i / 10 * 0.6f, 6);
			Add<BoxCollider>(key, b => b.size = new Vector3(0.5f, 0.5f, 0.1f));
			Add<MVRRayCasterListenerButton>(key, l => { l.CountdownSet = 0.5f; l.AutoRepeat = name == "Del"; });
			Add<MVRRayCasterListenerProgress>(Obj("Bar", key.transform, 0, -0.3f));
		}
		foreach (GameObject field in new[] { email, code }) {
			field.transform.localPosition = new Vector3(field == email ? -2 : 2, 3, 6);
			Add<BoxCollider>(field, b => b.size = new Vector3(3, 0.8f, 0.1f));
			Add<MVRVirtualKeyboardInput>(field, f => f.InField = field.GetComponent<InputField>());
			Add<MVRRayCasterListenerInputfield>(field, l => { l.Keyboard = keyboard; l.CountdownSet = 1; });
			Add<MVRRayCasterListenerProgress>(Obj("Bar", field.transform, 0, -0.5f));
		}
	}

	/// <summary>DemoBilling's Buy and Restore GUI buttons (the bottom halves: click 480 80, click 1440 80) and its
	/// count label, with MVRPremiumController logging the premium answer.</summary>
	static void DemoBillingScene()
	{
		Common();
		MainCamera();
		GameObject demo = Obj("DemoBilling");
		Add<DemoBilling>(demo);
		Add<MVRPremiumController>(demo);
	}
}
