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
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get { return Host.SceneIndex(loadedLevelName); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
		public static string bundleIdentifier = "com.example.game";

		public static void LoadLevel(string name) { Host.RequestLoad(name, false); }
		public static void LoadLevel(int index) { LoadLevel(Host.SceneName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name, false); }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Host.SceneName(index)); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.RequestLoad(name, true); }
		public static void LoadLevelAdditive(string name) { Host.RequestLoad(name, true); }
		public static void OpenURL(string url) { Debug.Log("open URL " + url); }
		public static void Quit() { Host.quitRequested = true; }
		public static void CaptureScreenshot(string file) { }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - Host.levelLoadTime; } }
		public static float realtimeSinceStartup { get { return time; } }
		public static float unscaledDeltaTime { get { return deltaTime; } }
		public static float timeScale = 1f;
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
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }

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
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string prefix = path.Length == 0 ? "" : path.TrimEnd('/') + "/";
			return registry.Where(p => p.Key.StartsWith(prefix, StringComparison.Ordinal) && p.Value is T).Select(p => (T)p.Value).ToArray();
		}
		public static Object[] LoadAll(string path) { return LoadAll<Object>(path); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void LogException(Exception e) { Log(e.ToString()); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "headless-device"; } }
		public static string deviceModel { get { return "headless"; } }
		public static int systemMemorySize { get { return 2048; } }
	}

	public static class QualitySettings
	{
		public static int currentLevel;
		public static void SetQualityLevel(int level) { currentLevel = level; }
		public static void SetQualityLevel(int level, bool applyExpensiveChanges) { currentLevel = level; }
		public static int GetQualityLevel() { return currentLevel; }
	}
}

// Namespaces the scripts import; nothing in them is used.
namespace UnityEngine.SceneManagement { static class Unused { } }
namespace UnityEngine.UI { static class Unused { } }
