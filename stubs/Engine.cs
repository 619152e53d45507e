// Stand-in for the Unity engine's player loop: messages sent by name in Unity's order, Invoke and
// coroutines on game time, destroy at the end of the frame, scene loading and object cloning.
// The public members marked "host" are the host's own calls (example/ and tests); src/ never calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>host: where Debug.Log and the stand-ins print.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>host: set by Application.Quit.</summary>
		public static bool QuitRequested;

		static int seqCounter;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static bool sorted = true;
		static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
		static string pendingScene;
		static bool inFrame, building, loading;
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double fixedTime;

		class Inv { public MonoBehaviour target; public string method; public double due; public float rate; }
		static readonly List<Inv> invokes = new List<Inv>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(double at, Action action)> later = new List<(double, Action)>();

		/// <summary>host: forgets every object, scene load, invoke and input; time starts again.</summary>
		public static void Reset(string dataPath, SystemLanguage language)
		{
			foreach (var go in objects) go.destroyed = true;
			foreach (var c in components) c.destroyed = true;
			objects.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); later.Clear(); toDestroy.Clear();
			pendingScene = null; inFrame = building = loading = false; QuitRequested = false; fixedTime = 0;
			Time.Reset(); Input.Reset(); Random.Reset(1); GUI.labels.Clear(); TouchScreenKeyboard.current = null;
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = Path.GetFullPath(dataPath);
			Application.systemLanguage = language;
			PlayerPrefs.Load();
		}

		/// <summary>host: makes a scene loadable by name and build index.</summary>
		public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);

		/// <summary>host: runs one frame of the player loop.</summary>
		public static void Frame()
		{
			inFrame = true;
			Time.Advance();
			StartPending();
			// This catch-up loop runs as many fixed steps as elapsed time allows, with no cap,
			// unlike Unity, where Time.maximumDeltaTime limits the fixed steps in one frame.
			while (fixedTime + Time.fixedDeltaTime <= Time.time) {
				fixedTime += Time.fixedDeltaTime;
				ForEach("FixedUpdate", null);
				Physics.Step();
			}
			Physics.PointerEvents();
			ForEach("Update", null);
			RunInvokes();
			RunCoroutines();
			foreach (var l in later.Where(l => l.at <= Time.unscaledTime).ToList()) { later.Remove(l); Guard("stand-in", l.action); }
			ForEach("LateUpdate", null);
			GUI.labels.Clear();
			ForEach("OnGUI", null);
			FlushDestroy();
			inFrame = false;
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
			Input.EndFrame();
		}

		/// <summary>host: runs game frames for the given number of seconds of unscaled time.</summary>
		public static void Wait(float seconds) { for (int i = 0; i < Math.Round(seconds * 60); i++) Frame(); }

		/// <summary>host: sends a message to every MonoBehaviour (e.g. OnApplicationPause).</summary>
		public static void Broadcast(string method, object arg) => ForEach(method, arg);

		/// <summary>Runs an action after the given unscaled seconds (used by the SDK stand-ins).</summary>
		public static void Later(float seconds, Action action) => later.Add((Time.unscaledTime + seconds, action));

		public static IEnumerable<GameObject> AllObjects() => objects.Where(o => !o.destroyed).ToList();

		public static IEnumerable<Component> AllComponents()
		{
			// Messages go out ordered by the creation of the owning object, then of the component;
			// Unity leaves this order undefined apart from script execution order settings.
			if (!sorted) { components.Sort((a, b) => a.owner.seq != b.owner.seq ? a.owner.seq.CompareTo(b.owner.seq) : a.seq.CompareTo(b.seq)); sorted = true; }
			return components.Where(c => !c.destroyed).ToList();
		}

		internal static void Register(GameObject go) { go.seq = ++seqCounter; objects.Add(go); }

		internal static void Attach(GameObject go, Component c)
		{
			c.owner = go; c.seq = ++seqCounter;
			go.components.Add(c); components.Add(c); sorted = false;
			if (!building && go.activeInHierarchy && c is MonoBehaviour mb) Awaken(mb);
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake", null); }
			if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable", null);
		}

		internal static void HierarchyActivationChanged(GameObject go, bool nowActive)
		{
			if (building) return;
			foreach (var c in go.components.ToList()) {
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				if (nowActive) Awaken(mb);
				else if (mb.awoken && mb.enabled) { Send(mb, "OnDisable", null); StopCoroutines(mb); }
			}
			foreach (Transform t in go.transform.children.ToList())
				if (t.gameObject.activeSelf) HierarchyActivationChanged(t.gameObject, nowActive);
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (Type k = type; m == null && k != null && k != typeof(object); k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
			return methods[(type, name)] = m;
		}

		internal static bool Send(Component c, string method, object arg)
		{
			if (c.destroyed) return false;
			MethodInfo m = FindMethod(c.GetType(), method);
			if (m == null) return false;
			Guard(c.GetType().Name + "." + method, () => m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null));
			return true;
		}

		internal static void Send(GameObject go, string method, object arg)
		{
			foreach (var c in go.components.ToList()) if (c is MonoBehaviour mb && mb.enabled) Send(c, method, arg);
		}

		static void Guard(string where, Action a)
		{
			try { a(); }
			catch (Exception e) {
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Out.WriteLine($"[exception] {e.GetType().Name} in {where}: {e.Message} {e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
			}
		}

		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.owner.activeInHierarchy;

		static void StartPending()
		{
			for (int round = 0; round < 10; round++) {
				var todo = AllComponents().OfType<MonoBehaviour>().Where(mb => !mb.started && Runs(mb)).ToList();
				if (todo.Count == 0) return;
				foreach (var mb in todo) if (!mb.started && Runs(mb)) { mb.started = true; Send(mb, "Start", null); }
			}
		}

		static void ForEach(string method, object arg)
		{
			foreach (var c in AllComponents()) {
				if (!(c is MonoBehaviour mb) || !Runs(mb)) continue;
				if (!mb.started) { mb.started = true; Send(mb, "Start", null); if (!Runs(mb)) continue; }
				Send(mb, method, arg);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) =>
			invokes.Add(new Inv { target = mb, method = method, due = Time.time + time, rate = rate });

		internal static void CancelInvoke(MonoBehaviour mb, string method) =>
			invokes.RemoveAll(i => i.target == mb && (method == null || i.method == method));

		internal static bool IsInvoking(MonoBehaviour mb, string method) => invokes.Any(i => i.target == mb && i.method == method);

		static void RunInvokes()
		{
			foreach (var inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList()) {
				if (!invokes.Contains(inv)) continue;
				if (inv.target.destroyed) { invokes.Remove(inv); continue; }
				if (inv.rate < 0) invokes.Remove(inv); else inv.due += Math.Max(inv.rate, 1e-4);
				MethodInfo m = FindMethod(inv.target.GetType(), inv.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
				else Guard(inv.target.GetType().Name + "." + inv.method, () => m.Invoke(inv.target, null));
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			var co = new Coroutine { owner = mb, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb) => coroutines.RemoveAll(c => c.owner == mb);

		static void Step(Coroutine co)
		{
			bool more = false;
			Guard(co.owner.GetType().Name + " coroutine", () => more = co.routine.MoveNext());
			if (!more) { coroutines.Remove(co); return; }
			// Only WaitForSeconds delays here; any other yielded value, including a Coroutine or
			// WaitForEndOfFrame, resumes on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			co.waitUntil = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : -1;
			co.stepFrame = Time.frameCount;
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToList()) {
				if (co.owner.destroyed) { coroutines.Remove(co); continue; }
				if (co.stepFrame < Time.frameCount && Time.time >= co.waitUntil && coroutines.Contains(co)) Step(co);
			}
		}

		internal static void QueueDestroy(Object o)
		{
			if (inFrame) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }
			else DestroyNow(o);
		}

		static void FlushDestroy()
		{
			while (toDestroy.Count > 0) { var o = toDestroy[0]; toDestroy.RemoveAt(0); DestroyNow(o); }
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go) {
				foreach (Transform t in go.transform.children.ToList()) DestroyNow(t.gameObject);
				bool wasActive = go.activeInHierarchy;
				foreach (var c in go.components.ToList()) DestroyComponent(c, wasActive);
				go.destroyed = true;
				objects.Remove(go);
				go.transform.parentT?.children.Remove(go.transform);
			} else if (o is Component c) DestroyComponent(c, c.owner.activeInHierarchy);
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb && mb.awoken) {
				if (active && mb.enabled) Send(mb, "OnDisable", null);
				Send(mb, "OnDestroy", null);
			}
			c.destroyed = true;
			components.Remove(c);
			c.owner.components.Remove(c);
			invokes.RemoveAll(i => i.target == c);
			coroutines.RemoveAll(i => i.owner == c);
		}

		internal static void RequestLoad(string name)
		{
			// Outside a frame the scene loads at once, unlike Unity, whose SceneManager.LoadScene
			// completes in a later frame; inside a frame it waits for the frame's end.
			if (inFrame || loading) pendingScene = name;
			else LoadNow(name);
		}

		internal static void RequestLoad(int index)
		{
			var entry = scenes.FirstOrDefault(s => s.Value.index == index);
			if (entry.Key == null) Debug.LogError("Scene with build index " + index + " couldn't be loaded");
			else RequestLoad(entry.Key);
		}

		/// <summary>host: loads a scene at once (the start scene).</summary>
		public static void LoadNow(string name)
		{
			if (!scenes.TryGetValue(name, out var scene)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			Out.WriteLine("[scene] " + name);
			foreach (var go in objects.Where(g => g.transform.parent is null && !g.persistent).ToList()) DestroyNow(go);
			int mark = seqCounter;
			building = loading = true;
			try {
				scene.build();
				building = false;
				foreach (var go in objects.Where(g => g.seq > mark).ToList())
					if (go.activeInHierarchy && !go.destroyed)
						foreach (var c in go.components.ToList()) if (c is MonoBehaviour mb && !mb.destroyed) Awaken(mb);
			} finally { building = loading = false; }
			if (pendingScene != null && !inFrame) { string next = pendingScene; pendingScene = null; LoadNow(next); }
		}

		internal static GameObject Clone(GameObject src, Vector3? position = null, Quaternion? rotation = null)
		{
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try {
				copy = CloneTree(src, map);
				foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			} finally { building = wasBuilding; }
			if (!building && copy.activeInHierarchy)
				foreach (var go in map.Values.OfType<GameObject>().ToList())
					if (go.activeInHierarchy) foreach (var c in go.components.ToList()) if (c is MonoBehaviour mb) Awaken(mb);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name + (src.transform.parent is null ? "(Clone)" : "")) { tag = src.tag, layer = src.layer };
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go; map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components) if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private and unserialized ones included, unlike
			// Unity's Instantiate, which copies only serialized fields; references into the cloned
			// tree are remapped to the copies.
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
					else if (v is Material m) v = new Material(m);
					else if (v is Material[] ms) v = ms.Select(x => new Material(x)).ToArray();
					f.SetValue(to, v);
				}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double waitUntil;
		internal int stepFrame;
	}
}
