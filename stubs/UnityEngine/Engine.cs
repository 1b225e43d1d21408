// Stand-in for the Unity player loop: object registry, MonoBehaviour lifecycle (Awake, OnEnable,
// Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), Invoke, coroutines, Instantiate,
// Destroy and scene loading. The host drives it one frame at a time with Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static bool behavioursDirty;
		static int serial;
		static int suspend;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static List<Object> pendingDestroys = new List<Object>();
		static string pendingScene;
		static AsyncOperation pendingOp;
		static float fixedAccumulator;
		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>While true (the host building a scene), lifecycle calls wait for EndLoad.</summary>
		public static bool Loading;
		/// <summary>Script execution order, as set in Unity's project settings: lower runs first.</summary>
		public static Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();
		/// <summary>The host's scene builder, called with the scene name on each load.</summary>
		public static Action<string> SceneLoader;
		public static string CurrentScene;
		public static bool QuitRequested;
		public static int FrameCount;
		/// <summary>Exceptions thrown by scripts; Unity logs them and goes on, and so does this.</summary>
		public static List<Exception> Exceptions = new List<Exception>();
		public static bool Verbose = true;
		public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
			?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "headless-game");
		public static string ResourcesRoot = FindResources();
		public static SystemLanguage Language = LanguageFromEnvironment();
		public const float FrameTime = 1f / 60f;

		static string FindResources()
		{
			foreach (string start in new[] { Environment.CurrentDirectory, AppContext.BaseDirectory })
				for (string d = start; d != null; d = System.IO.Path.GetDirectoryName(d))
				{
					string p = System.IO.Path.Combine(d, "Assets", "Resources");
					if (System.IO.Directory.Exists(p)) return p;
				}
			return System.IO.Path.Combine(Environment.CurrentDirectory, "Assets", "Resources");
		}

		static SystemLanguage LanguageFromEnvironment()
		{
			string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
			if (lang.StartsWith("zh_tw") || lang.StartsWith("zh_hk")) return SystemLanguage.ChineseTraditional;
			if (lang.StartsWith("zh_cn") || lang.StartsWith("zh_sg")) return SystemLanguage.ChineseSimplified;
			switch (lang.Length >= 2 ? lang.Substring(0, 2) : "")
			{
				case "ko": return SystemLanguage.Korean;
				case "ja": return SystemLanguage.Japanese;
				case "zh": return SystemLanguage.Chinese;
				case "pt": return SystemLanguage.Portuguese;
				case "de": return SystemLanguage.German;
				case "ru": return SystemLanguage.Russian;
				case "vi": return SystemLanguage.Vietnamese;
				case "es": return SystemLanguage.Spanish;
				case "it": return SystemLanguage.Italian;
				case "tr": return SystemLanguage.Turkish;
				default: return SystemLanguage.English;
			}
		}

		// ---- objects ----

		internal static void Register(GameObject go)
		{
			go.serial = ++serial;
			objects.Add(go);
		}

		/// <summary>A prefab: an asset object tree that runs no lifecycle and is not found in the scene.</summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isAssetRoot = true;
			return go;
		}

		internal static IEnumerable<GameObject> LiveRoots()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isAssetRoot && go.transform.parentT == null) yield return go;
		}

		/// <summary>Every live scene object, roots in creation order, each followed by its children.</summary>
		public static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject root in LiveRoots())
				foreach (GameObject go in Walk(root.transform)) yield return go;
		}
		static IEnumerable<GameObject> Walk(Transform t)
		{
			yield return t.gameObject;
			foreach (Transform c in t.children.ToArray())
				foreach (GameObject go in Walk(c)) yield return go;
		}

		internal static void Attach(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			mb.serial = ++serial;
			int order;
			ExecutionOrder.TryGetValue(mb.GetType(), out order);
			mb.order = order;
			behaviours.Add(mb);
			behavioursDirty = true;
			if (suspend == 0 && !Loading && mb.go.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				mb.CallLifecycle("Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) mb.CallLifecycle("OnEnable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			bool was = go.activeInHierarchy;
			go.selfActive = value;
			ApplyActivation(go, was);
		}

		internal static void HierarchyChanged(GameObject go, bool wasActive) { ApplyActivation(go, wasActive); }

		static void ApplyActivation(GameObject go, bool wasActive)
		{
			if (suspend > 0 || Loading) return;
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (now) Wake(mb);
				else
				{
					if (mb.awoken && mb.enabled) mb.CallLifecycle("OnDisable");
					StopCoroutines(mb);
				}
			}
			Animation anim = go.GetComponent<Animation>();
			if (anim != null)
			{
				if (!now) anim.Stop();
				else if (anim.playAutomatically && anim.enabled) anim.Play();
			}
			foreach (Transform ch in go.transform.children.ToArray())
				ApplyActivation(ch.gameObject, wasActive && ch.gameObject.selfActive);
		}

		// ---- Instantiate ----

		internal static bool IsStubType(Type t) { return t.Assembly == typeof(Engine).Assembly; }

		static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static Dictionary<Type, FieldInfo[]> serializedCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Instance fields declared below MonoBehaviour in the type's hierarchy.</summary>
		internal static FieldInfo[] AllFields(Type type)
		{
			FieldInfo[] r;
			if (fieldCache.TryGetValue(type, out r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = list.ToArray();
		}

		/// <summary>The fields Unity would serialize: public or [SerializeField], not [NonSerialized].</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] r;
			if (serializedCache.TryGetValue(type, out r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (FieldInfo f in AllFields(type))
			{
				if (f.IsInitOnly || f.IsNotSerialized) continue;
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				Type ft = f.FieldType;
				if (typeof(Delegate).IsAssignableFrom(ft) || ft.IsInterface) continue;
				if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>)) continue;
				list.Add(f);
			}
			return serializedCache[type] = list.ToArray();
		}

		internal static Object Clone(Object original)
		{
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) throw new ArgumentException("The Object you want to instantiate is null.");

			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> made = new List<Component>();
			suspend++;
			GameObject copy;
			try
			{
				copy = CopyTree(srcGo, map, made);
				copy.name = srcGo.name + "(Clone)";
				copy.transform.localPosition = srcGo.transform.position;
				copy.transform.localEulerAngles = srcGo.transform.eulerAngles;
				Func<object, object> remap = o => { object r; return o != null && map.TryGetValue(o, out r) ? r : o; };
				foreach (Component c in made) c.Remap(remap);
			}
			finally { suspend--; }
			ApplyActivation(copy, false);
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Component> made)
		{
			GameObject dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.selfActive = src.selfActive;
			map[src] = dst;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component n = c.CloneFor(dst);
				map[c] = n;
				made.Add(n);
				if (n is Transform) continue;
				dst.components.Add(n);
				Attach(n);
			}
			foreach (Transform ch in src.transform.children)
			{
				GameObject cc = CopyTree(ch.gameObject, map, made);
				cc.transform.parentT = dst.transform;
				dst.transform.children.Add(cc.transform);
			}
			return dst;
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj)
		{
			if (obj != null && !pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, go.activeInHierarchy);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component && !(obj is Transform))
			{
				Component c = (Component)obj;
				DestroyComponent(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.destroyed)
			{
				if (active && mb.awoken && mb.enabled) mb.CallLifecycle("OnDisable");
				if (mb.awoken) mb.CallLifecycle("OnDestroy");
				StopCoroutines(mb);
				CancelInvoke(mb, null);
				behavioursDirty = true;
			}
			c.destroyed = true;
		}

		// ---- reflection calls ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			return methodCache[key] = m;
		}

		internal static object Call(MonoBehaviour target, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				object a = arg;
				if (a == null && ps[0].HasDefaultValue) a = ps[0].DefaultValue;
				else if (a == null && ps[0].ParameterType.IsValueType) a = Activator.CreateInstance(ps[0].ParameterType);
				else if (a != null && !ps[0].ParameterType.IsInstanceOfType(a))
				{
					try { a = Convert.ChangeType(a, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture); }
					catch (Exception)
					{
						if (!ps[0].HasDefaultValue) { Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name); return null; }
						a = ps[0].DefaultValue;
					}
				}
				args = new[] { a };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- Invoke ----

		class InvokeEntry { public MonoBehaviour target; public string method; public float at; public float rate; }

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { target = mb, method = method, at = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(e => e.target == (object)mb && (method == null || e.method == method));
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e) || Time.time < e.at) continue;
				if (e.rate > 0) e.at += e.rate; else invokes.Remove(e);
				if (e.target.destroyed) { invokes.Remove(e); continue; }
				MethodInfo m = FindMethod(e.target.GetType(), e.method);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called."); continue; }
				Call(e.target, m, null);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = FrameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { c.done = true; return; }
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.wait).seconds;
			else if (c.wait is IEnumerator) c.wait = StartCoroutine(c.owner, (IEnumerator)c.wait);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner) c.done = true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed) continue;
				object w = c.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= c.resumeAt;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = FrameCount > c.lastFrame;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		// ---- frames ----

		static List<MonoBehaviour> Sorted()
		{
			if (behavioursDirty)
			{
				behaviours.RemoveAll(b => b.destroyed);
				behaviours = behaviours.OrderBy(b => b.order).ThenBy(b => b.serial).ToList();
				behavioursDirty = false;
			}
			return behaviours;
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in Sorted().ToArray())
					if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
					{
						mb.started = true;
						any = true;
						mb.CallLifecycle("Start");
					}
				if (!any) break;
			}
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in Sorted().ToArray())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) mb.CallLifecycle(method);
		}

		/// <summary>Calls a message on every enabled script of every active object (e.g. OnApplicationPause).</summary>
		public static void Broadcast(string method, object arg = null)
		{
			foreach (MonoBehaviour mb in Sorted().ToArray())
				if (mb.awoken && !mb.destroyed && mb.isActiveAndEnabled) mb.CallLifecycle(method, arg);
		}

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void Frame()
		{
			FrameCount++;
			Time.BeginFrame(FrameTime);
			Input.BeginFrame();
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.timeScale > 0)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			CallAll("Update");
			RunInvokes();
			RunCoroutines(false);
			Animation.AdvanceAll(Time.deltaTime);
			CallAll("LateUpdate");
			RunCoroutines(true);
			foreach (Object o in pendingDestroys.ToArray()) DestroyNow(o);
			pendingDestroys.Clear();
			if (pendingScene != null) DoLoad();
			// Unity writes PlayerPrefs to disk on Save or at quit. This stub flushes them at the
			// end of every frame.
			PlayerPrefs.Flush();
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		// ---- scenes ----

		internal static AsyncOperation RequestLoad(string name)
		{
			pendingScene = name;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}

		/// <summary>Loads a scene now: the current scene's objects go, DontDestroyOnLoad ones stay.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = name;
			DoLoad();
		}

		static void DoLoad()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject root in LiveRoots().ToList())
				if (!root.persistent) DestroyNow(root);
			CurrentScene = name;
			BeginLoad();
			try { SceneLoader?.Invoke(name); }
			finally { EndLoad(); }
			if (pendingOp != null) { pendingOp.isDone = true; pendingOp.progress = 1f; pendingOp = null; }
		}

		public static void BeginLoad() { Loading = true; }

		/// <summary>Wakes every script of the active scene objects, in script execution order.</summary>
		public static void EndLoad()
		{
			Loading = false;
			foreach (MonoBehaviour mb in Sorted().ToArray())
				if (!mb.awoken && !mb.destroyed && mb.go.activeInHierarchy) Wake(mb);
			foreach (GameObject go in LiveObjects().ToList())
			{
				Animation anim = go.GetComponent<Animation>();
				if (anim != null && go.activeInHierarchy && anim.playAutomatically && anim.enabled && !anim.isPlaying) anim.Play();
			}
		}

		/// <summary>Clears every scene object and timer, for a fresh start (tests); assets stay.</summary>
		public static void Reset()
		{
			foreach (GameObject root in LiveRoots().ToList()) DestroyNow(root);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			pendingScene = null;
			pendingOp = null;
			QuitRequested = false;
			Exceptions.Clear();
			Loading = false;
			fixedAccumulator = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			Physics.Reset();
		}

		internal static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Flush();
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// In Unity, progress rises while a scene loads. Here isDone and progress stay false and 0
	/// until DoLoad runs at the end of the frame, and then become true and 1 at once.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
