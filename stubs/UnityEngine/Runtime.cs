// Stand-in for Unity's runtime services: Time, Input, Application, Screen, Debug, PlayerPrefs
// (kept in a plain file) and Resources (read from Assets/Resources).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { None, Return, Escape, Z, V, S }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		internal static bool inFixedStep;
		static float frameDelta;

		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float timeScale
		{
			get { return scale; }
			set { if (value < 0) throw new ArgumentException("Time.timeScale can't be negative"); scale = value; }
		}

		internal static void BeginFrame(float dt)
		{
			realtimeSinceStartup += dt;
			frameDelta = dt * scale;
			time += frameDelta;
		}
		internal static void Reset() { time = realtimeSinceStartup = 0; scale = 1; frameDelta = 0; }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Keys and mouse buttons the host feeds for one frame; there are no touches.</summary>
	public static class Input
	{
		static HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static HashSet<int> mouseQueued = new HashSet<int>(), mouseDown = new HashSet<int>(), mouseHeld = new HashSet<int>(), mouseUp = new HashSet<int>();

		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
		public static Touch[] touches { get { return new Touch[0]; } }

		/// <summary>The key goes down on the next frame and up on the one after.</summary>
		public static void PressKey(KeyCode key) { queued.Add(key); }
		public static void PressMouse(int button, Vector3 position) { mouseQueued.Add(button); mousePosition = position; }

		internal static void BeginFrame()
		{
			up = new HashSet<KeyCode>(held.Except(queued));
			held = new HashSet<KeyCode>(queued);
			down = queued;
			queued = new HashSet<KeyCode>();
			mouseUp = new HashSet<int>(mouseHeld.Except(mouseQueued));
			mouseHeld = new HashSet<int>(mouseQueued);
			mouseDown = mouseQueued;
			mouseQueued = new HashSet<int>();
		}
		internal static void Reset()
		{
			queued.Clear(); down.Clear(); held.Clear(); up.Clear();
			mouseQueued.Clear(); mouseDown.Clear(); mouseHeld.Clear(); mouseUp.Clear();
		}
	}

	public static class Application
	{
		/// <summary>This headless build's own identifier: never the paid build's.</summary>
		public static string identifier { get { return "local.headless.game"; } }
		/// <summary>
		/// These values are fixed, where Unity reports the project's version and the platform the
		/// game actually runs on.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }
		public static int targetFrameRate { get; set; }
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { return Engine.DataPath; } }

		public static void Quit() { Engine.Quit(); }
		/// <summary>
		/// The stub only prints the address, while Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720, while Unity reports the real window or display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Debug
	{
		/// <summary>
		/// Log and LogWarning print only when Engine.Verbose is set, unlike Unity, where both are
		/// logged by default.
		/// </summary>
		public static void Log(object message) { if (Engine.Verbose) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { if (Engine.Verbose) Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>String preferences kept in DataPath/PlayerPrefs.txt.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static bool dirty;
		static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						values[Unescape(p[0])] = Unescape(p[2]);
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Values reach the file only through the internal Flush. This stub has no public Save,
		/// which Unity's PlayerPrefs offers.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value ?? ""; dirty = true; }
		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); dirty = true; }

		internal static void Flush()
		{
			if (!dirty || values == null) return;
			dirty = false;
			Directory.CreateDirectory(Engine.DataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values)
				lines.Add(Escape(kv.Key) + "\ts\t" + Escape(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
		/// <summary>Forgets the cached values so the next read comes from the file (after DataPath changes).</summary>
		public static void Reload() { values = null; dirty = false; }
	}

	/// <summary>Assets under Assets/Resources (files are blank placeholders named after the asset) and
	/// prefabs the host registers under a path.</summary>
	public static class Resources
	{
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { registered[Norm(path)] = asset; }

		static string Norm(string path) { return path.Replace('\\', '/').Trim('/'); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			path = Norm(path);
			Object o;
			if (registered.TryGetValue(path, out o)) return type.IsInstanceOfType(o) ? o : null;
			string dir = Path.Combine(Engine.ResourcesRoot, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string stem = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
				if (Path.GetFileNameWithoutExtension(file) == stem)
				{
					Object a = FromFile(file, type);
					if (a != null) return a;
				}
			return null;
		}

		public static Object[] LoadAll(string path, Type type)
		{
			path = Norm(path);
			List<Object> list = new List<Object>();
			foreach (KeyValuePair<string, Object> kv in registered.OrderBy(k => k.Key, StringComparer.Ordinal))
				if ((kv.Key.StartsWith(path + "/") || path == "") && type.IsInstanceOfType(kv.Value)) list.Add(kv.Value);
			string dir = Path.Combine(Engine.ResourcesRoot, path);
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
				{
					Object a = FromFile(file, type);
					if (a != null) list.Add(a);
				}
			return list.ToArray();
		}

		static Object FromFile(string file, Type type)
		{
			Object a;
			if (!loaded.TryGetValue(file, out a))
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				string name = Path.GetFileNameWithoutExtension(file);
				if (ext == ".png" || ext == ".jpg" || ext == ".psd" || ext == ".tga") a = new Texture2D(1, 1);
				else if (ext == ".wav" || ext == ".mp3" || ext == ".ogg") a = new AudioClip();
				else if (ext == ".ttf" || ext == ".otf") a = new Font();
				else a = new TextAsset(File.ReadAllText(file));
				a.name = name;
				loaded[file] = a;
			}
			return type.IsInstanceOfType(a) ? a : null;
		}
	}
}
