// Stand-in for Unity's core services (not the real engine): Time, Debug, Input, Screen,
// Application and scene loading, PlayerPrefs kept in a text file, coroutine yield types,
// inspector attributes and a Physics with no physics engine behind it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Engine.time; } }
		/// <summary>
		/// Unity measures deltaTime from real frame time, but here every frame counts as
		/// Engine.FrameSeconds (1/30 s) scaled by timeScale, so with timeScale 0.5 each frame gives
		/// about 0.0167 s.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameSeconds * Engine.timeScale; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = Math.Max(0f, value); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Info(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Error(message == null ? "Null" : message.ToString()); }
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, E, R }

	/// <summary>What the host feeds for the current frame.</summary>
	public static class Input
	{
		/// <summary>
		/// This is a writable field the host sets, whereas Unity's Input.mousePosition is a
		/// read-only property that follows the real pointer.
		/// </summary>
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return Engine.buttonsDown.Contains(button); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720, unlike Unity, which reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class AsyncOperation
	{
		internal string sceneName;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestSceneAsync(name); }
		/// <summary>
		/// Only writes the address to the log, where Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Info("OpenURL: " + url); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine { internal bool done; }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	/// <summary>No physics engine: a line cast meets nothing.</summary>
	public static class Physics
	{
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	/// <summary>
	/// Kept in a plain text file, one key a line, read from PLAYERPREFS_FILE or playerprefs.txt in
	/// the current folder, and written on every change.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> values;
		static string path;

		static PlayerPrefs() { Engine.resetHooks.Add(() => values = null); }

		static Dictionary<string, KeyValuePair<char, string>> Store
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, KeyValuePair<char, string>>();
				path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] parts = line.Split('\t');
						if (parts.Length == 3 && parts[0].Length == 1)
							values[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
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

		/// <summary>
		/// Rewrites the whole file on each call, unlike Unity, which holds changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		static void Set(string key, char type, string value)
		{
			Store[key] = new KeyValuePair<char, string>(type, value);
			var sb = new StringBuilder();
			foreach (var pair in values) sb.Append(pair.Value.Key).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.Value)).Append('\n');
			File.WriteAllText(path, sb.ToString());
		}

		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Store.TryGetValue(key, out var v) && v.Key == 'i' ? int.Parse(v.Value, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return Store.TryGetValue(key, out var v) && v.Key == 's' ? v.Value : string.Empty; }
		public static void SetString(string key, string value) { Set(key, 's', value ?? string.Empty); }

		/// <summary>Every key and value, for the host's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All()
		{
			foreach (var pair in Store) yield return new KeyValuePair<string, string>(pair.Key, pair.Value.Value);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
