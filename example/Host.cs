// The engine player's part: loads a scene, runs the frame loop and takes typed commands (see README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static int Main(string[] args)
	{
		if (args.Length == 0 || args[0].StartsWith("-")) {
			Console.Error.WriteLine("usage: dotnet run --project example -- SCENE [--data DIR] [--lang es|en] [--ad-unit ID]");
			return 2;
		}
		string data = "data", lang = "es";
		// Options are read as name and value pairs from index 1, and a last name with no value is
		// dropped: SCENE --lang en --data sets lang to en and ignores --data.
		for (int i = 1; i + 1 < args.Length; i += 2) {
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--lang") lang = args[i + 1];
			else if (args[i] == "--ad-unit") Scenes.AdUnitId = args[i + 1];
		}
		Run(args[0], data, lang, Console.In, Console.Out);
		return 0;
	}

	/// <summary>Starts the scene, runs one frame, then each command of the input until its end or a quit.</summary>
	public static void Run(string scene, string dataDir, string lang, TextReader input, TextWriter output)
	{
		Engine.Out = output;
		// Any lang other than en selects Spanish.
		Engine.Reset(dataDir, lang == "en" ? SystemLanguage.English : SystemLanguage.Spanish);
		Scenes.RegisterAll();
		Engine.LoadNow(scene);
		Engine.Frame();
		string line;
		// QuitRequested is checked before each read, so a quit raised during a command stops the
		// loop and leaves the rest of the input unread.
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null) {
			line = line.Trim();
			// Blank lines and lines starting with # are skipped.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// Splitting drops empty entries, so repeated spaces between words never create empty
			// arguments.
			try { Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				// Missing arguments, unparsable numbers and unknown key names are reported here
				// and the loop goes on; other exceptions leave Run.
				output.WriteLine("[host] cannot run: " + line);
			}
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Invariant culture makes 0.5 parse the same whatever the machine's locale.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static KeyCode Key(string s) => (KeyCode)Enum.Parse(typeof(KeyCode), s, true);

	/// <summary>
	/// Commands that break out of the switch get one more frame, so key Space runs press, frame,
	/// release, frame; those that return (wait, frames, screen, where, unknown) add none.
	/// </summary>
	static void Execute(string[] a)
	{
		switch (a[0]) {
		case "wait": Engine.Wait(F(a[1])); return;
		case "frames": for (int i = 0; i < int.Parse(a[1]); i++) Engine.Frame(); return;
		// Continuation lines are indented nine spaces to sit under the text after the [screen]
		// prefix.
		case "screen": foreach (string text in ScreenTexts()) Engine.Out.WriteLine("[screen] " + text.Replace("\n", "\n         ")); return;
		case "key": Input.HostKey(Key(a[1]), true); Engine.Frame(); Input.HostKey(Key(a[1]), false); break;
		case "keydown": Input.HostKey(Key(a[1]), true); break;
		case "keyup": Input.HostKey(Key(a[1]), false); break;
		case "click": Input.HostMouse(F(a[1]), F(a[2]), true); Engine.Frame(); Input.HostMouse(F(a[1]), F(a[2]), false); break;
		case "mousedown": Input.HostMouse(F(a[1]), F(a[2]), true); break;
		case "mouseup": Input.HostMouse(F(a[1]), F(a[2]), false); break;
		case "touch": Input.HostTouch(F(a[1]), F(a[2]), true); Engine.Frame(); Input.HostTouch(F(a[1]), F(a[2]), false); break;
		case "joystick": Input.HostJoystick(a[1] == "on"); break;
		case "axis": Input.HostAxis(a[1], F(a[2])); break;
		case "pause": Engine.Broadcast("OnApplicationPause", a[1] == "on"); break;
		case "press": Press(a[1]); break;
		// The remaining tokens are rejoined with single spaces, so type Name hello   world sets
		// hello world.
		case "type": Type(a[1], string.Join(" ", a.Skip(2))); break;
		case "look": Look(a[1]); break;
		// A missing object gets Found's message and no move, but the frame after the switch still
		// runs.
		case "move": Found(a[1])?.transform.SetPositionForHost(new Vector3(F(a[2]), F(a[3]), F(a[4]))); break;
		case "where": Vector3? p = Found(a[1])?.transform.position; if (p != null) Engine.Out.WriteLine(FormattableString.Invariant($"[where] {a[1]} {p.Value.x:F1} {p.Value.y:F1} {p.Value.z:F1}")); return;
		default: Engine.Out.WriteLine("[host] unknown command: " + a[0]); return;
		}
		Engine.Frame();
	}

	static GameObject Found(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Engine.Out.WriteLine("[host] no active object " + name);
		return go;
	}

	static void SetPositionForHost(this Transform t, Vector3 p) => t.position = p;

	/// <summary>What the event system does for a click on the UI Button or Toggle of an active object.</summary>
	static void Press(string name)
	{
		GameObject go = Found(name);
		if (go == null) return;
		var button = go.GetComponent<UnityEngine.UI.Button>();
		var toggle = go.GetComponent<Toggle>();
		// A Button wins over a Toggle on the same object; each must be both interactable and
		// enabled.
		if (button != null && button.interactable && button.enabled) button.onClick.Invoke();
		else if (toggle != null && toggle.interactable && toggle.enabled) toggle.isOn = !toggle.isOn;
		else Engine.Out.WriteLine("[host] " + name + " has no interactable button or toggle");
	}

	static void Type(string name, string text)
	{
		// keyboard addresses the open touch keyboard, not an object of that name.
		if (name == "keyboard") {
			if (TouchScreenKeyboard.Current == null) Engine.Out.WriteLine("[host] no touch keyboard is open");
			else TouchScreenKeyboard.Current.text = text;
			return;
		}
		InputField field = Found(name)?.GetComponent<InputField>();
		if (field != null) field.text = text;
	}

	/// <summary>Turns the rig that holds Camera.main so that the camera faces the object.</summary>
	static void Look(string name)
	{
		GameObject target = Found(name);
		Camera cam = Camera.main;
		if (target == null || cam == null) return;
		Transform rig = cam.transform.parent ?? cam.transform;
		// The camera's world rotation is rig.rotation times its local rotation, so giving the rig
		// the look rotation times the inverse of that local rotation leaves the camera facing the
		// target; with no parent the inverse is identity.
		Quaternion camInRig = rig == cam.transform ? Quaternion.identity : cam.transform.localRotation;
		rig.rotation = Quaternion.LookRotation(target.transform.position - cam.transform.position) * Quaternion.Inverse(camInRig);
	}

	/// <summary>Each text that an active, enabled GUIText, TextMesh, UI Text or GUI.Label shows.</summary>
	public static string[] ScreenTexts()
	{
		// Only objects active in the hierarchy count; GUIText and Text must also be enabled,
		// TextMesh is taken without that check, and any other component maps to null.
		var texts = Engine.AllComponents().Where(c => c.gameObject.activeInHierarchy).Select(c =>
			c is GUIText g && g.enabled ? g.text :
			c is TextMesh m ? m.text :
			c is Text t && t.enabled ? t.text : null);
		// GUI.Labels follow the component texts; null and empty strings are dropped.
		return texts.Concat(GUI.Labels).Where(s => !string.IsNullOrEmpty(s)).ToArray();
	}
}
