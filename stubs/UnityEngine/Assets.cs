// Stand-in for the Unity engine: Resources (blank prefabs from the asset table), textures, sprites, colliders, animation.
using System;
using System.Linq;
namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type type)
		{
			string last = path.Split('/').Last(), key = path + "|" + (type == typeof(Texture2D) || type == typeof(Sprite) ? type.Name : "");
			if (Engine.assets.TryGetValue(key, out var o) && !o.destroyed) return Pick(o, type);
			// Any path yields an object: one not yet loaded is made blank here and cached, whereas
			// Unity's Resources.Load returns null when the project has no asset at that path.
			if (type == typeof(Texture2D)) o = new Texture2D(2, 2) { name = last };
			else if (type == typeof(Sprite)) o = new Sprite { name = last };
			else
			{
				var g = new GameObject(last, 1);
				if (AssetTable.Parts.TryGetValue(path, out var ps) || AssetTable.Parts.TryGetValue(last, out ps))
					foreach (var (part, hidden, scripts) in ps)
					{
						var c = g.transform.Find(part).gameObject;
						foreach (var t in scripts) c.AddComponent(t);
						if (hidden) c.SetActive(false);
					}
				if (AssetTable.Prefabs.TryGetValue(path, out var ts) || AssetTable.Prefabs.TryGetValue(last, out ts)) foreach (var t in ts) g.AddComponent(t);
				o = g;
			}
			return Pick(Engine.assets[key] = o, type);
		}
		static Object Pick(Object o, Type type) => o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : o;
	}

	public enum TextureFormat { ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] px;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		void Resize(int w, int h) { this.width = w; this.height = h; px = new Color[w * h]; }
		public Color GetPixel(int x, int y) => px[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) px[y * width + x] = c; }
		public Color[] GetPixels(int x, int y, int w, int h)
		{
			var r = new Color[w * h];
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = px[(y + j) * width + x + i];
			return r;
		}
		public void Apply() { }
		public bool LoadImage(byte[] data)
		{
			var img = ImageDecoder.Decode(data);
			if (img == null) return false;
			Resize(img.Value.w, img.Value.h); img.Value.px.CopyTo(px, 0);
			return true;
		}
	}

	public class Sprite : Object { }

	public class Collider : Component { }
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class Camera : Behaviour
	{
		static GameObject blank;
		public float aspect => (float)Screen.width / Screen.height;
		/// <summary>
		/// When no enabled camera is tagged MainCamera, this makes or reuses a blank one, whereas
		/// Unity's Camera.main returns null.
		/// </summary>
		public static Camera main => Engine.Live(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera")
			?? (blank is null || blank.destroyed ? blank = new GameObject("Main Camera", 2) { tag = "MainCamera" } : blank).GetComponent<Camera>();
	}

	public class Animator : Behaviour
	{
		internal string state;
		public void Play(string stateName) => state = stateName;
	}

	public class Animation : Behaviour
	{
		public bool Play() => false; // no animation clips exist here, so there is nothing to play
	}
}
