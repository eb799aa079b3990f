using DorriNix;
using Rentavel;
using TMPro;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Builds the plainest objects a scene would hold (art is left blank), and plays the player's
	/// fingers through the engine stand-in.
	/// </summary>
	public static class Kit
	{
		public const string In = "IN";
		public const string Out = "OUT";

		public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		public static T Obj<T>(string name, GameObject parent = null, float x = 0f, float y = 0f) where T : Component
		{
			return Obj(name, parent, x, y).AddComponent<T>();
		}

		public static Camera Camera(float orthographicSize = 240f)
		{
			Camera cam = Obj<Camera>("Main Camera");
			cam.orthographicSize = orthographicSize;
			cam.gameObject.tag = "MainCamera";
			cam.transform.position = new Vector3(0f, 0f, -10f);
			return cam;
		}

		/// <summary>Tween settings under the given tags: a short fade, as an authored page tween.</summary>
		public static GameObject Tweened(GameObject go, params string[] tags)
		{
			foreach (string tag in tags)
			{
				GBTweenSettings s = go.AddComponent<GBTweenSettings>();
				s.Identifier = tag;
				s.data = new GBTweenData { type = GBTweenType.Color, direction = GBTweenDirection.To, duration = 0.2f, mode = GBTweenMode.Once };
				s.data.targetValue = tag == Out ? new Color(1f, 1f, 1f, 0f) : Color.white;
			}
			return go;
		}

		public static GameObject Tweened(string name, GameObject parent, params string[] tags)
		{
			return Tweened(Obj(name, parent), tags);
		}

		/// <summary>A tween group over the object's children under the given tags.</summary>
		public static GameObject TweenGroup(GameObject go, params string[] tags)
		{
			foreach (string tag in tags)
			{
				GBTweenGroup g = go.AddComponent<GBTweenGroup>();
				g.Identifier = tag;
				g.data = new GBTweenData { type = GBTweenType.Color, direction = GBTweenDirection.To, duration = 0.2f, mode = GBTweenMode.Once };
				g.offsets.startDelay = 0.05f;
				g.targets.objects = new GameObject[go.transform.childCount];
				for (int i = 0; i < go.transform.childCount; i++) g.targets.objects[i] = go.transform.GetChild(i).gameObject;
			}
			return go;
		}

		public static T Button<T>(string name, GameObject parent, float x, float y, bool toggle = false) where T : GBTweenButton
		{
			GameObject go = Obj(name, parent, x, y);
			go.AddComponent<BoxCollider2D>().size = new Vector2(30f, 30f);
			T button = go.AddComponent<T>();
			button.content = Obj("content", go);
			button.IsToggle = toggle;
			button.Name = name;
			return button;
		}

		public static PBButton Button(string name, GameObject parent, float x, float y, bool toggle = false)
		{
			return Button<PBButton>(name, parent, x, y, toggle);
		}

		public static TextMeshPro Text(string name, GameObject parent, string text = "")
		{
			TextMeshPro t = Obj<TextMeshPro>(name, parent);
			t.text = text;
			return t;
		}

		public static AudioClip Clip(string name, float seconds = 0.5f)
		{
			return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		}

		public static Vector2 Screen(Vector3 world)
		{
			return UnityEngine.Camera.main.WorldToScreenPoint(world);
		}

		/// <summary>A tap: the finger goes down on the object for one frame and lifts on the next.</summary>
		public static void Tap(GameObject target)
		{
			Vector2 p = Screen(target.transform.position);
			Host.SetMouse(p.x, p.y, true);
			Host.Frame(GameTest.Step);
			Host.SetMouse(p.x, p.y, false);
			Host.Frame(GameTest.Step);
		}

		/// <summary>A drag in screen pixels over the given frames, held still for a frame before lifting.</summary>
		public static void Drag(Vector2 from, Vector2 to, int frames = 10)
		{
			for (int i = 0; i <= frames; i++)
			{
				Vector2 p = from + (to - from) * ((float)i / frames);
				Host.SetMouse(p.x, p.y, true);
				Host.Frame(GameTest.Step);
			}
			Host.Frame(GameTest.Step);
			Host.SetMouse(to.x, to.y, false);
			Host.Frame(GameTest.Step);
		}
	}
}
