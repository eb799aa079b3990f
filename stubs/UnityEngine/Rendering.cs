// Stand-in for the Unity engine: an orthographic Camera, renderers that keep their sprite, colour and
// bounds, textures, sprites and materials. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private float? _aspect;

		public float orthographicSize { get; set; } = 5f;

		public float aspect
		{
			get { return _aspect ?? (float)Screen.width / Screen.height; }
			set { _aspect = value; }
		}

		public void ResetAspect() { _aspect = null; }

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
				{
					if (c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in Engine.FindObjects(typeof(Camera)))
				{
					if (((Camera)o).enabled) list.Add((Camera)o);
				}
				return list.ToArray();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float x = (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			float y = (p.y / Screen.height - 0.5f) * 2f * orthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			return new Vector3((local.x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, (local.y / (2f * orthographicSize) + 0.5f) * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.forward); }
	}

	public static class GeometryUtility
	{
		/// <summary>The four sides of the camera's orthographic view; the depth is not limited.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Vector3 c = camera.transform.position;
			Vector3 r = camera.transform.right;
			Vector3 u = camera.transform.up;
			float h = camera.orthographicSize;
			float w = h * camera.aspect;
			// Unity returns six planes, near and far included. This gives four, so any code that
			// reads planes 4 or 5 goes out of range.
			return new[]
			{
				new Plane(r, c - r * w), new Plane(-r, c + r * w),
				new Plane(u, c - u * h), new Plane(-u, c + u * h),
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 e = bounds.extents;
				float reach = Math.Abs(p.normal.x) * e.x + Math.Abs(p.normal.y) * e.y + Math.Abs(p.normal.z) * e.z;
				if (p.GetDistanceToPoint(bounds.center) + reach < 0f) return false;
			}
			return true;
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class Material : Object
	{
		public Material(Material source)
		{
			color = source.color;
			mainTexture = source.mainTexture;
			name = source.name;
		}

		internal Material() { }

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		private Material _material;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial;

		public Material material
		{
			get
			{
				if (_material == null) _material = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
				return _material;
			}
			// Setting material here leaves sharedMaterial as it was, while in Unity the assigned
			// material is also what sharedMaterial returns.
			set { _material = value; }
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>World bounds of a local rectangle under this transform.</summary>
		internal Bounds WorldBounds(Vector3 min, Vector3 max)
		{
			Bounds b = new Bounds(transform.TransformPoint(min), Vector3.zero);
			b.Encapsulate(transform.TransformPoint(new Vector3(min.x, max.y, 0f)));
			b.Encapsulate(transform.TransformPoint(new Vector3(max.x, min.y, 0f)));
			b.Encapsulate(transform.TransformPoint(max));
			return b;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Bounds local = sprite.bounds;
				return WorldBounds(local.min, local.max);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
		public override Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				if (f == null || f.sharedMesh == null) return base.bounds;
				return WorldBounds(f.sharedMesh.bounds.min, f.sharedMesh.bounds.max);
			}
		}
	}

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	/// <summary>A texture of known size; blank unless it was read from a PNG, whose bytes it keeps.</summary>
	public class Texture2D : Texture
	{
		private byte[] png;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		internal static Texture2D FromPng(byte[] bytes)
		{
			// The size is in the IHDR chunk, right after the 8-byte signature and the chunk header.
			if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return null;
			Texture2D t = new Texture2D(ReadInt(bytes, 16), ReadInt(bytes, 20));
			t.png = bytes;
			return t;
		}

		private static int ReadInt(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

		/// <summary>The PNG it was read from, or a blank (transparent) image of its size.</summary>
		public byte[] EncodeToPNG()
		{
			if (png != null) return (byte[])png.Clone();
			MemoryStream raw = new MemoryStream();
			for (int y = 0; y < height; y++)
			{
				raw.WriteByte(0);
				raw.Write(new byte[width * 4], 0, width * 4);
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			MemoryStream o = new MemoryStream();
			o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			WriteInt(ihdr, 0, width);
			WriteInt(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			Chunk(o, "IHDR", ihdr);
			Chunk(o, "IDAT", z.ToArray());
			Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}

		private static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		private static void Chunk(Stream o, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteInt(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			o.Write(head, 0, 8);
			o.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			crc ^= 0xFFFFFFFF;
			byte[] tail = new byte[4];
			WriteInt(tail, 0, (int)crc);
			o.Write(tail, 0, 4);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>Local bounds: the rect in units, placed so the pivot (in pixels) sits at the origin.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
				Vector3 min = new Vector3(-pivot.x / pixelsPerUnit, -pivot.y / pixelsPerUnit, 0f);
				return new Bounds(min + size * 0.5f, size);
			}
		}

		/// <summary>The pivot is given as a fraction of the rect, as in the engine.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.pixelsPerUnit = pixelsPerUnit;
			s.name = texture != null ? texture.name : string.Empty;
			return s;
		}
	}
}
