// Stand-in for the Unity engine: the scene registry, lifecycle calls, destruction, instantiation and
// level loading, driven one frame at a time by Host.Frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly HashSet<GameObject> Kept = new HashSet<GameObject>();
		internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly Queue<KeyValuePair<string, bool>> Levels = new Queue<KeyValuePair<string, bool>>();
		internal static readonly List<Exception> Errors = new List<Exception>();

		private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		private static List<Component> deferred;
		private static float fixedAccumulator;

		internal static int AssetDepth;
		internal static int FrameCount;

		internal static void Register(GameObject go)
		{
			if (!go.isAsset) Objects.Add(go);
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !c.gameObject.isAsset) Behaviours.Add(mb);
		}

		/// <summary>The object and all its descendants, parents before children.</summary>
		internal static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
		}

		#region Lifecycle
		/// <summary>While a scene is being built, Awake and OnEnable wait until the whole scene exists.</summary>
		internal static void Build(Action build)
		{
			List<Component> outer = deferred;
			deferred = new List<Component>();
			try
			{
				build();
			}
			finally
			{
				List<Component> mine = deferred;
				deferred = outer;
				foreach (Component c in mine)
				{
					if (c.gameObject.activeInHierarchy && !c.destroyed) Activate(c);
				}
			}
		}

		internal static void Activate(Component c)
		{
			if (deferred != null)
			{
				if (!deferred.Contains(c)) deferred.Add(c);
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				Lifecycle.Enabled(c);
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Call(mb, "Awake");
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			}
			if (mb.enabled && !mb.onEnableCalled)
			{
				mb.onEnableCalled = true;
				Messages.Call(mb, "OnEnable");
			}
			if (!mb.started && !mb.startQueued)
			{
				mb.startQueued = true;
				pendingStart.Add(mb);
			}
		}

		internal static void Deactivate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				Lifecycle.Disabled(c);
				return;
			}
			if (mb.onEnableCalled)
			{
				mb.onEnableCalled = false;
				Messages.Call(mb, "OnDisable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				if (nowActive)
				{
					if (go.activeInHierarchy) Activate(c);
				}
				else
				{
					Deactivate(c);
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) Coroutines.StopAll(mb);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (deferred != null) return;
			if (b.enabled) Activate(b);
			else Deactivate(b);
		}

		private static void RunStarts()
		{
			for (int i = 0; i < pendingStart.Count; i++)
			{
				MonoBehaviour mb = pendingStart[i];
				if (mb.destroyed)
				{
					pendingStart.RemoveAt(i--);
				}
				else if (mb.enabled && mb.gameObject.activeInHierarchy)
				{
					pendingStart.RemoveAt(i--);
					mb.started = true;
					Messages.Call(mb, "Start");
				}
			}
		}

		private static void Broadcast(string message, bool needsStart = true)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
			{
				if (mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				if (needsStart && !mb.started) continue;
				Messages.Call(mb, message);
			}
		}

		internal static void BroadcastAll(string message, object arg)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
			{
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, message, arg);
			}
		}
		#endregion

		#region Frame
		internal static void Frame(float dt)
		{
			FrameCount++;
			Time.Advance(dt);
			Input.BeginFrame();
			RunStarts();

			fixedAccumulator += Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Coroutines.StepWaiting<WaitForFixedUpdate>();
				Time.inFixedStep = false;
			}

			Input.SendMouseEvents();
			Broadcast("Update");
			Coroutines.RunInvokes();
			Coroutines.Step();
			Lifecycle.Tick(Time.deltaTime);
			Broadcast("LateUpdate");
			foreach (Camera cam in Camera.allCameras)
			{
				foreach (MonoBehaviour mb in cam.gameObject.GetComponents<MonoBehaviour>())
				{
					if (mb.enabled && mb.started) Messages.Call(mb, "OnPostRender");
				}
			}
			Coroutines.StepWaiting<WaitForEndOfFrame>();
			// Objects passed to Destroy are removed only here, after OnPostRender and the
			// end-of-frame coroutines, whereas Unity destroys them before the frame is rendered.
			ProcessDestroys();
			ProcessLevels();
			Input.EndFrame();
		}
		#endregion

		#region Destroy
		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		private static void ProcessDestroys()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<Object> due = new List<Object>();
				for (int i = 0; i < destroyQueue.Count; i++)
				{
					if (destroyQueue[i].Value <= Time.time)
					{
						due.Add(destroyQueue[i].Key);
						destroyQueue.RemoveAt(i--);
					}
				}
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
				{
					foreach (Component comp in g.components.ToArray())
					{
						Deactivate(comp);
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component comp in g.components.ToArray()) Dispose(comp);
					g.destroyed = true;
					Objects.Remove(g);
					Kept.Remove(g);
				}
				if (go.transform.parent != null) go.transform.SetParentRaw(null);
			}
			else if (c != null)
			{
				// Destroying a Transform throws here, whereas Unity logs the error and leaves the
				// component in place.
				if (c is Transform) throw new InvalidOperationException("Destroying the transform component is not allowed.");
				Deactivate(c);
				Dispose(c);
				c.gameObject.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		private static void Dispose(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Coroutines.StopAll(mb);
				Coroutines.CancelInvokes(mb);
				if (mb.awoken) Messages.Call(mb, "OnDestroy");
				Behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		internal static void KeepOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) go = ((Component)obj).gameObject;
			if (go != null) Kept.Add(go.transform.root.gameObject);
		}
		#endregion

		#region Levels
		private static void ProcessLevels()
		{
			while (Levels.Count > 0)
			{
				KeyValuePair<string, bool> level = Levels.Dequeue();
				if (!level.Value)
				{
					foreach (GameObject go in Objects.ToArray())
					{
						if (!go.destroyed && go.transform.parent == null && !Kept.Contains(go)) DestroyNow(go);
					}
					destroyQueue.RemoveAll(e => e.Key.destroyed);
					Application.loadedLevelName = level.Key;
				}
				Action build;
				// A name missing from Scenes builds nothing. If the load is not additive, the
				// current scene has still been torn down and loadedLevelName changed, whereas
				// Unity logs an error for a level not in the build and keeps the current scene.
				if (Scenes.TryGetValue(level.Key, out build)) Build(build);
			}
		}
		#endregion

		#region Instantiate and find
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
			if (srcGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				Serialization.Copy(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root;
			int saved = AssetDepth;
			AssetDepth = 0;
			try
			{
				root = CloneTree(srcGo, null, map, pairs);
			}
			finally
			{
				AssetDepth = saved;
			}
			root.name = srcGo.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Component, Component> p in pairs) Serialization.Copy(p.Key, p.Value, map);
			foreach (KeyValuePair<Component, Component> p in pairs) Serialization.FillDefaults(p.Value);

			List<GameObject> tree = new List<GameObject>();
			Collect(root, tree);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (g.activeInHierarchy && !c.destroyed) Activate(c);
				}
			}
			return original is Component ? map[original] : root;
		}

		private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.SetActiveQuietly(src.activeSelf);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.SetParentRaw(parent);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = dst;
				dst.components.Add(copy);
				Added(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray())
				{
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
				}
			}
		}
		#endregion

		internal static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			}
			Objects.Clear();
			Behaviours.Clear();
			Kept.Clear();
			Scenes.Clear();
			Levels.Clear();
			Errors.Clear();
			pendingStart.Clear();
			destroyQueue.Clear();
			deferred = null;
			fixedAccumulator = 0f;
			AssetDepth = 0;
			Coroutines.Clear();
			Physics2D.Clear();
		}
	}
}
