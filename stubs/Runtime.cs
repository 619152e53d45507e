// Stand-in for the Unity engine's services: Time, Input, Screen, Application, Debug, PlayerPrefs (a file in the
// data folder), Resources (files copied to the build output), rendering and audio components without a renderer
// or a sound device, the legacy GUI, the touch keyboard and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static double t, unscaled;
		public static float timeScale = 1;
		public const float FrameTime = 1f / 60;
		public static float time => (float)t;
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Fixed at 0.02 and read-only here, while Unity lets scripts set fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		public static float unscaledTime => (float)unscaled;
		public static int frameCount { get; private set; }
		internal static void Reset() { t = unscaled = 0; timeScale = 1; deltaTime = 0; frameCount = 0; }
		/// <summary>
		/// Every frame lasts exactly 1/60 s of unscaled time. For example, at timeScale 0.5,
		/// deltaTime is 1/120 and time grows by that much per frame, whereas Unity's frame times
		/// vary.
		/// </summary>
		internal static void Advance() { frameCount++; unscaled += FrameTime; deltaTime = FrameTime * timeScale; t += deltaTime; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp;
		static Vector3 mousePos;
		static readonly List<Touch> touches = new List<Touch>();
		static string[] joysticks = new string[0];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		/// <summary>
		/// Only button 0 is modelled, so buttons 1 and 2 always report false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int b) => b == 0 && mouseDown;
		public static bool GetMouseButtonUp(int b) => b == 0 && mouseUp;
		public static Vector3 mousePosition => mousePos;
		public static bool anyKey => held.Count > 0 || mouseHeld;
		public static bool anyKeyDown => down.Count > 0 || mouseDown;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int i) => touches[i];
		public static string[] GetJoystickNames() => joysticks;
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

		/// <summary>host: a key goes down (true) or up (false) in the next frame.</summary>
		public static void HostKey(KeyCode k, bool press) { if (press) { held.Add(k); down.Add(k); } else if (held.Remove(k)) up.Add(k); }

		/// <summary>host: mouse button 0 goes down or up at a screen point in the next frame.</summary>
		public static void HostMouse(float x, float y, bool press)
		{
			mousePos = new Vector3(x, y, 0);
			if (press) { mouseHeld = true; mouseDown = true; } else if (mouseHeld) { mouseHeld = false; mouseUp = true; }
		}

		/// <summary>host: a touch begins or ends in the next frame; as on a phone, it also moves mouse button 0.</summary>
		public static void HostTouch(float x, float y, bool begin)
		{
			touches.Add(new Touch { fingerId = 0, position = new Vector2(x, y), phase = begin ? TouchPhase.Began : TouchPhase.Ended });
			HostMouse(x, y, begin);
		}

		/// <summary>host: connects or disconnects a gamepad, or sets one of its axes.</summary>
		public static void HostJoystick(bool on) => joysticks = on ? new[] { "Gamepad" } : new string[0];
		public static void HostAxis(string name, float v) => axes[name] = v;

		internal static bool MousePressedThisFrame => mouseDown;
		internal static void EndFrame() { down.Clear(); up.Clear(); mouseDown = mouseUp = false; touches.Clear(); }
		internal static void Reset() { EndFrame(); held.Clear(); mouseHeld = false; joysticks = new string[0]; axes.Clear(); mousePos = Vector3.zero; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1920 by 1080 in this stub, whatever the display.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
	}

	public enum SystemLanguage { English, Spanish }

	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = ".";
		/// <summary>
		/// dataPath is the same folder as persistentDataPath here. Unity gives separate locations
		/// for the two.
		/// </summary>
		public static string dataPath => persistentDataPath;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
		public static void OpenURL(string url) => Engine.Out.WriteLine("[url] " + url);
		public static void Quit() { Engine.Out.WriteLine("[quit]"); Engine.QuitRequested = true; }
		public static void LoadLevel(int index) => Engine.RequestLoad(index);
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Out.WriteLine(message);
		public static void LogError(object message) => Engine.Out.WriteLine("[error] " + message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

		internal static void Load()
		{
			values.Clear();
			if (File.Exists(FilePath))
				foreach (var line in File.ReadAllLines(FilePath)) {
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
				}
		}

		public static void Save() => File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "\t" + kv.Value.Replace("\n", "\\n")));
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value.ToString();
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Font : Object { }

	public static class Resources
	{
		/// <summary>Files under Resources/ in the build output: .txt as TextAsset, .png as a blank Texture2D.</summary>
		public static Object Load(string path, Type type)
		{
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (type == typeof(TextAsset) && File.Exists(basePath + ".txt"))
				return new TextAsset(File.ReadAllText(basePath + ".txt")) { name = Path.GetFileName(path) };
			if (type == typeof(Texture2D) && File.Exists(basePath + ".png"))
				return new Texture2D(1, 1) { name = Path.GetFileName(path) };
			return null;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, never null. Unity's Shader.Find returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name; }
	}

	/// <summary>No renderer: a Renderer is visible when it is enabled on an active object.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool receiveShadows = true;
		public bool castShadows = true;
		public Material[] materials = { new Material(Shader.Find("Standard")) };
		/// <summary>
		/// The getter returns the shared first material itself. Unity's Renderer.material makes and
		/// returns a copy for this renderer.
		/// </summary>
		public Material material { get => materials[0]; set => materials[0] = value; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	/// <summary>No sound device: a source plays its clip for the clip's length of unscaled time and prints it.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		float startedAt = float.NegativeInfinity;
		bool playing;
		public void Play()
		{
			playing = clip != null; startedAt = Time.unscaledTime;
			if (playing) Engine.Out.WriteLine("[sound] " + clip.name);
		}
		public void Stop() => playing = false;
		public bool isPlaying => playing && (loop || Time.unscaledTime - startedAt < clip.length);
	}

	public class AnimationState
	{
		public float time;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>
		/// An unknown name creates and stores a fresh state in this stub. Unity's Animation indexer
		/// gives null for a clip it does not have.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
	}

	/// <summary>Legacy particles: prints when emission starts and stops.</summary>
	public class ParticleEmitter : Component
	{
		bool emitting;
		public bool emit {
			get => emitting;
			set { if (value != emitting) Engine.Out.WriteLine($"[particles] {name} {(value ? "on" : "off")}"); emitting = value; }
		}
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	/// <summary>A screen-space image: transform.position is the viewport centre, localScale the viewport size, plus pixelInset.</summary>
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) => isActiveAndEnabled && GetScreenRect().Contains(screenPosition);
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public RectOffset border = new RectOffset(0, 0, 0, 0);
		public int fontSize;
	}

	/// <summary>Immediate-mode GUI: rects have their origin top left; a button answers true for this frame's click inside it.</summary>
	public static class GUI
	{
		internal static readonly List<string> labels = new List<string>();
		public static IReadOnlyList<string> Labels => labels;

		public static bool Button(Rect position, string text) => Button(position, text, null);

		/// <summary>
		/// The style is ignored, and any button-0 release inside the rect counts, even when the
		/// press began elsewhere. Unity's GUI.Button needs the press to start on the button too.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) =>
			Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

		public static void Label(Rect position, string text) => labels.Add(text);
	}

	public enum TouchScreenKeyboardType { Default, EmailAddress }

	/// <summary>The phone's keyboard: the host types into the open one (`type keyboard TEXT`).</summary>
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public static TouchScreenKeyboard Current => current;
		public string text;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			Engine.Out.WriteLine("[keyboard] open");
			return current = new TouchScreenKeyboard { text = text };
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
		public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
	}
}
