// Stand-in for the Unity engine: Time, Application, Debug, Screen, Handheld, PlayerPrefs (a real
// store in a file under persistentDataPath), Resources, TextAsset and WWW (local files only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		private static float _fixedTime;
		internal static bool inFixedStep;
		private static float _deltaTime;

		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get { return Engine.FrameCount; } }
		internal static float realDeltaTime { get; private set; }

		/// <summary>Inside FixedUpdate this is the fixed step, as in the engine.</summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : _deltaTime; } }

		internal static void Advance(float dt)
		{
			realtimeSinceStartup += dt;
			realDeltaTime = dt;
			_deltaTime = Math.Min(dt, 1f / 3f) * timeScale;
			time += _deltaTime;
			_fixedTime += _deltaTime;
		}

		internal static void Reset()
		{
			time = 0f;
			_fixedTime = 0f;
			_deltaTime = 0f;
			realtimeSinceStartup = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20, BlackBerryPlayer = 22 }

	public static class Application
	{
		private static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(_persistentDataPath); return _persistentDataPath; }
			internal set { _persistentDataPath = value; }
		}

		public static string temporaryCachePath { get { return Dir(Path.Combine(_persistentDataPath, "..", "cache")); } }

		public static string streamingAssetsPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		private static string Dir(string path) { path = Path.GetFullPath(path); Directory.CreateDirectory(path); return path; }

		public static void LoadLevel(string name) { Engine.Levels.Enqueue(new KeyValuePair<string, bool>(name, false)); }

		public static void LoadLevelAdditive(string name) { Engine.Levels.Enqueue(new KeyValuePair<string, bool>(name, true)); }

		/// <summary>
		/// Only records the address and prints it; Unity would hand it to the system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Host.OpenedURLs.Add(url);
			Console.WriteLine("[OpenURL] " + url);
		}

		/// <summary>
		/// Nothing stops here: the request is recorded, OnApplicationQuit is broadcast and the
		/// prefs are saved, while the program keeps running. Later calls do nothing.
		/// </summary>
		public static void Quit()
		{
			if (Host.QuitRequested) return;
			Host.QuitRequested = true;
			Console.WriteLine("[Application.Quit]");
			Engine.BroadcastAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get; internal set; }

		public static void Log(object message) { Host.Write("Log", message); }
		/// <summary>
		/// The context is ignored here; in Unity it links the message to that object in the
		/// Console.
		/// </summary>
		public static void Log(object message, Object context) { Host.Write("Log", message); }
		public static void LogWarning(object message) { Host.Write("Warning", message); }
		public static void LogWarning(object message, Object context) { Host.Write("Warning", message); }
		public static void LogError(object message) { Host.Write("Error", message); }
		public static void LogError(object message, Object context) { Host.Write("Error", message); }
		public static void LogException(Exception e) { Host.Write("Exception", e); }
		public static void LogException(Exception e, Object context) { Host.Write("Exception", e); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes that only the host changes, where Unity reports the real screen.
		/// </summary>
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 960;
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	/// <summary>The device's native activity indicator; the stand-in prints it and keeps whether it shows.</summary>
	public static class Handheld
	{
		internal static AndroidActivityIndicatorStyle style = AndroidActivityIndicatorStyle.DontShow;
		internal static bool showing;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle s) { style = s; }

		public static void StartActivityIndicator()
		{
			showing = style != AndroidActivityIndicatorStyle.DontShow;
			Console.WriteLine("[ActivityIndicator] start");
		}

		public static void StopActivityIndicator()
		{
			showing = false;
			Console.WriteLine("[ActivityIndicator] stop");
		}
	}

	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.json";
		private static Dictionary<string, string> store;
		private static string loadedFrom;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		private static Dictionary<string, string> Store
		{
			get
			{
				if (store == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					store = File.Exists(loadedFrom)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
						: new Dictionary<string, string>();
				}
				return store;
			}
		}

		private static string Get(string key, char type)
		{
			string v;
			return Store.TryGetValue(key, out v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, 'i');
			return v != null ? int.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Store[key] = "i:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture); }

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v = Get(key, 'f');
			return v != null ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value) { Store[key] = "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }

		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }

		public static void SetString(string key, string value) { Store[key] = "s:" + value; }

		public static bool HasKey(string key) { return Store.ContainsKey(key); }

		public static void DeleteKey(string key) { Store.Remove(key); }

		public static void DeleteAll() { Store.Clear(); }

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Store)); }

		/// <summary>Forgets what was not saved, as a new run of the app would.</summary>
		internal static void Forget() { store = null; }
	}

	public class TextAsset : Object
	{
		private readonly byte[] _bytes;

		public TextAsset(byte[] bytes) { _bytes = bytes; }

		public string text { get { return Encoding.UTF8.GetString(_bytes); } }
		public byte[] bytes { get { return _bytes; } }
	}

	/// <summary>
	/// Loads what the host added with Host.AddResource, else a file under Host.ResourcesPath: text and
	/// data files (.txt, .bytes, .json) as TextAsset, .png as Texture2D.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> Added = new Dictionary<string, Object>();
		internal static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>
		/// Each call reads the file again and builds a new object. Unity returns the same loaded
		/// asset on repeated loads.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			Object found;
			if (Added.TryGetValue(path, out found) && type.IsInstanceOfType(found)) return found;
			foreach (string ext in new[] { ".txt", ".bytes", ".json", ".png" })
			{
				string file = Path.Combine(Folder, path + ext);
				if (!File.Exists(file)) continue;
				byte[] bytes = File.ReadAllBytes(file);
				Object asset = ext == ".png" ? (Object)Texture2D.FromPng(bytes) : new TextAsset(bytes);
				asset.name = Path.GetFileName(path);
				if (type.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}
	}

	/// <summary>Reads file:// addresses (and plain paths) at once; there is no network here.</summary>
	public class WWW : IDisposable
	{
		private readonly byte[] _bytes;

		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			if (url.Contains("://") && !url.StartsWith("file://"))
			{
				error = "Could not resolve host: no network in this stand-in";
			}
			else if (!File.Exists(path))
			{
				error = "Couldn't open file " + path;
			}
			else
			{
				_bytes = File.ReadAllBytes(path);
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public string error { get; private set; }
		public byte[] bytes { get { return _bytes ?? new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return _bytes != null ? Texture2D.FromPng(_bytes) : null; } }
		public Texture2D textureNonReadable { get { return texture; } }

		public void Dispose() { }
	}
}
