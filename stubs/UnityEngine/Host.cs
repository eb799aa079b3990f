// Stand-in for the Unity engine: the host's handle. The start program and the tests play the part of
// the engine's player with it: they advance frames, set the screen and the input, register what a
// scene name builds, and read back what the game printed, opened or quit.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Every line the game logged, as "Kind: message".</summary>
		public static readonly List<string> Logged = new List<string>();

		/// <summary>Addresses passed to Application.OpenURL.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		/// <summary>Whether the lines logged are also printed to the console.</summary>
		public static bool Echo = true;

		public static bool QuitRequested { get; internal set; }

		/// <summary>Exceptions the game's messages and coroutines threw; the engine logs them and goes on.</summary>
		public static IReadOnlyList<Exception> Errors { get { return Engine.Errors; } }

		public static bool ActivityIndicatorShowing { get { return Handheld.showing; } }

		internal static void Write(string kind, object message)
		{
			string line = kind + ": " + (message == null ? "Null" : message.ToString());
			Logged.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Runs one frame of deltaTime real seconds.</summary>
		public static void Frame(float deltaTime)
		{
			Engine.Frame(deltaTime);
		}

		/// <summary>
		/// A fresh start: every object is destroyed, scenes, time and input are cleared, and the saved
		/// data (PlayerPrefs and other files) lives in the given folder.
		/// </summary>
		public static void Reset(string persistentDataPath)
		{
			bool echo = Echo;
			Echo = false;
			Engine.Reset();
			Echo = echo;
			Time.Reset();
			Input.Reset();
			Logged.Clear();
			OpenedURLs.Clear();
			QuitRequested = false;
			Debug.isDebugBuild = false;
			Handheld.showing = false;
			Handheld.style = AndroidActivityIndicatorStyle.DontShow;
			AudioListener.volume = 1f;
			Application.loadedLevelName = string.Empty;
			Application.targetFrameRate = -1;
			Application.persistentDataPath = persistentDataPath;
			Resources.Added.Clear();
			PlayerPrefs.Forget();
		}

		/// <summary>What loading the scene of this name creates; Application.LoadLevel runs it.</summary>
		public static void RegisterScene(string name, Action build) { Engine.Scenes[name] = build; }

		/// <summary>Creates objects as a loaded scene does: Awake and OnEnable run once all of them exist.</summary>
		public static void Build(Action build) { Engine.Build(build); }

		/// <summary>Objects created in build are assets (prefabs): outside the scene, until instantiated.</summary>
		public static T Asset<T>(Func<T> build)
		{
			Engine.AssetDepth++;
			try { return build(); }
			finally { Engine.AssetDepth--; }
		}

		public static void AddResource(string path, Object asset) { Resources.Added[path] = asset; }

		public static string ResourcesPath { set { Resources.Folder = value; } }

		public static string StreamingAssetsPath { set { Application.streamingAssetsPath = value; } }

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetDebugBuild(bool debug) { Debug.isDebugBuild = debug; }

		public static void Seed(int seed) { Random.Source = new System.Random(seed); }

		/// <summary>The pointer in screen pixels and whether the (left) button is held.</summary>
		public static void SetMouse(float x, float y, bool held)
		{
			Input.touchList.Clear();
			Input.mouse = new Vector3(x, y, 0f);
			Input.held[0] = held;
		}

		/// <summary>The fingers on the screen; as on a device, the first one also moves and presses the mouse.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.touchList.Clear();
			Input.touchList.AddRange(touches);
			if (touches.Length > 0) Input.mouse = touches[0].position;
			Input.held[0] = touches.Length > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) Input.keys.Add(key);
			else Input.keys.Remove(key);
		}

		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void ApplicationPause(bool paused) { Engine.BroadcastAll("OnApplicationPause", paused); }

		public static string PersistentDataPath { get { return Application.persistentDataPath; } }
	}
}
