// Stand-in for Unity's Application, Time, PlayerPrefs, Resources, Debug and SystemInfo.
// Scene loading goes through the host's scene builders (Host.cs); PlayerPrefs is a dictionary
// that the host loads from and saves to a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static string bundleIdentifier = "com.example.game";

		public static void LoadLevel(string name) { Host.RequestLoad(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.RequestLoad(name, true); }
		public static void OpenURL(string url) { Debug.Log("open URL " + url); }
		public static void Quit() { Host.quitRequested = true; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }

		/// <summary>Reads "i|f|s key=value" lines (values escaped); a missing file is an empty save.</summary>
		public static void LoadFile(string path)
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (line.Length < 3 || eq < 0) continue;
				string key = Uri.UnescapeDataString(line.Substring(2, eq - 2)), raw = Uri.UnescapeDataString(line.Substring(eq + 1));
				if (line[0] == 'i') values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
				else if (line[0] == 'f') values[key] = float.Parse(raw, CultureInfo.InvariantCulture);
				else values[key] = raw;
			}
		}
		public static void SaveFile(string path)
		{
			File.WriteAllLines(path, values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
				(p.Value is int ? "i " : p.Value is float ? "f " : "s ") + Uri.EscapeDataString(p.Key) + "="
				+ Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> registry = new Dictionary<string, Object>();

		public static Object Load(string path) { Object o; return registry.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string prefix = path.Length == 0 ? "" : path.TrimEnd('/') + "/";
			return registry.Where(p => p.Key.StartsWith(prefix, StringComparison.Ordinal) && p.Value is T).Select(p => (T)p.Value).ToArray();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "headless-device"; } }
	}
}

// Namespaces the scripts import; nothing in them is used.
namespace UnityEngine.SceneManagement { static class Unused { } }
namespace UnityEngine.UI { static class Unused { } }
