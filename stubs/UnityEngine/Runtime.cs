// Stand-in for the engine's services: Application (scenes, data path, URLs, quit), Time (simulated),
// Input (from the host), Screen, QualitySettings, PlayerPrefs (kept in a file), Resources and WWW
// (files under Assets), AsyncOperation, coroutine yields, Debug and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }
		public static string loadedLevelName { get { return Engine.loadedLevel; } }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation(name);
			Engine.asyncLoads.Add(op);
			return op;
		}

		/// <summary>
		/// Only writes the URL to the engine's output, whereas Unity opens it in the system's
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Output("Open URL: " + url); }

		public static void Quit() { Engine.Quit(); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeTime;
		internal int lastFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A scene that loads in the background: progress stops at 0.9 while activation is held back.</summary>
	public class AsyncOperation : YieldInstruction
	{
		readonly string level;
		public bool allowSceneActivation = true;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal AsyncOperation(string level) { this.level = level; }

		internal void Step()
		{
			// Progress jumps from 0 to 0.9 in one step, and the scene then loads whole at the next
			// step with activation allowed, whereas Unity's progress climbs as the load goes on.
			if (progress < 0.9f) { progress = 0.9f; return; }
			if (!allowSceneActivation) return;
			Engine.asyncLoads.Remove(this);
			Engine.LoadNow(level);
			progress = 1f;
			isDone = true;
		}
	}

	/// <summary>Reads file:// URLs at once.</summary>
	public class WWW
	{
		byte[] bytes;
		/// <summary>
		/// Always true because the constructor reads the file at once, whereas Unity's WWW reads
		/// false until its download ends.
		/// </summary>
		public bool isDone { get { return true; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			try
			{
				bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
			}
			catch (IOException) { }
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame is a fixed 0.02 s, so deltaTime is 0.02 × timeScale (0.01 at 0.5) and
		/// unscaledDeltaTime stays 0.02, whereas Unity measures each real frame.
		/// </summary>
		const float frame = 0.02f;
		public static float time { get; private set; }
		public static float deltaTime { get { return frame * timeScale; } }
		public static float timeScale = 1f;
		public static float unscaledDeltaTime { get { return frame; } }
		internal static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
		}

		internal static void Reset() { time = 0; frameCount = 0; timeScale = 1f; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>();
		public static Vector3 mousePosition;

		/// <summary>The host presses a key for one frame.</summary>
		public static void PressKey(KeyCode key) { down.Add(key); }

		/// <summary>The host presses a mouse button for one frame.</summary>
		public static void PressMouseButton(int button) { buttonsDown.Add(button); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool anyKeyDown { get { return down.Count > 0 || buttonsDown.Count > 0; } }

		internal static void EndFrame() { down.Clear(); buttonsDown.Clear(); }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width, height;
		public static bool fullScreen, showCursor, lockCursor;
		public static Resolution[] resolutions =
		{
			new Resolution { width = 1280, height = 720 },
			new Resolution { width = 1600, height = 900 },
			new Resolution { width = 1920, height = 1080 },
		};

		/// <summary>The engine keeps the last screen mode between starts.</summary>
		public static void SetResolution(int w, int h, bool full)
		{
			width = w; height = h; fullScreen = full;
			PlayerPrefs.SetString("Screenmanager Resolution", w + " " + h + " " + full);
		}

		internal static void Reset()
		{
			string[] mode = PlayerPrefs.GetString("Screenmanager Resolution", "1920 1080 True").Split(' ');
			width = int.Parse(mode[0]); height = int.Parse(mode[1]); fullScreen = bool.Parse(mode[2]);
			showCursor = true; lockCursor = false;
		}
	}

	public static class QualitySettings
	{
		public static int antiAliasing, masterTextureLimit, vSyncCount;

		internal static void Reset() { antiAliasing = 0; masterTextureLimit = 0; vSyncCount = 1; }
	}

	/// <summary>Kept in a file in the folder that GAME_PREFS_DIR names (else a folder of the user's).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string Folder
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "space-agency");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		static string FilePath { get { return Path.Combine(Folder, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		/// <summary>Reads the file again (a new run of the program).</summary>
		internal static void Reload() { values = null; }

		static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		/// <summary>
		/// Each change rewrites the whole file at once, whereas Unity writes prefs to disk on
		/// PlayerPrefs.Save or on quitting.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Resources
	{
		/// <summary>Loads Assets/Resources/path with any extension; text files come as a TextAsset.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
			if (file == null) return null;
			// Any matching file becomes a TextAsset, whereas Unity returns the asset's own type.
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
		}

		/// <summary>Every object of that type in the scene, active or not (prefabs aside).</summary>
		public static Object[] FindObjectsOfTypeAll(Type type) { return Object.Find(type, true); }

		public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Output("Warning: " + message); }
		public static void LogError(object message) { Engine.Output("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string name) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
