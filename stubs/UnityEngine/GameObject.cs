// Stand-in for the Unity engine: GameObject and Transform, the scene hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true;
		internal int kind; // 0 scene, 1 prefab asset, 2 placeholder of a path GameObject.Find did not find
		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public GameObject gameObject => this;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, 0) { }
		internal GameObject(string name, int kind)
		{
			this.name = name; this.kind = kind;
			transform = new Transform { go = this };
			comps.Add(transform);
			if (kind == 0) Engine.roots.Add(this);
		}
		internal GameObject Root => transform.root.go;
		internal override bool Gone => destroyed || Root.kind == 2;
		internal bool InScene => activeInHierarchy && Root.kind == 0;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.parent is null || transform.parent.go.activeInHierarchy);
		public void SetActive(bool value) { if (self == value) return; self = value; Engine.SyncTree(this); }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this; comps.Add(c);
			Engine.Fill(c);
			if (c is MonoBehaviour b) { Engine.all.Add(b); Engine.Sync(b); }
			return c;
		}
		internal Component Has(Type t) => comps.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		/// <summary>
		/// Where no live component of the type exists, this stub adds one and returns it (except
		/// Transform and abstract types), while Unity's GetComponent returns null.
		/// </summary>
		public Component GetComponent(Type t) => Has(t) ?? (Addable(t) ? AddComponent(t) : null);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		static bool Addable(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform);
		public T[] GetComponents<T>() => comps.Where(c => !c.destroyed).OfType<T>().ToArray();
		internal IEnumerable<GameObject> Tree(bool inactive)
		{
			if (!inactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var k in transform.kids.ToArray()) foreach (var g in k.go.Tree(inactive)) yield return g;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			foreach (var b in GetComponents<MonoBehaviour>()) got |= Engine.Call(b, m, v);
			if (!got && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver!");
		}

		public static GameObject Find(string path)
		{
			var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			var starts = path.StartsWith("/") ? Engine.roots.Where(r => r.name == parts[0] && r.activeSelf)
				: Engine.roots.ToArray().SelectMany(r => r.Tree(false)).Where(g => g.name == parts[0]);
			foreach (var s in starts)
			{
				var t = s.transform;
				for (int i = 1; i < parts.Length && t is not null; i++) t = t.kids.FirstOrDefault(k => k.name == parts[i] && k.go.self && !k.destroyed);
				if (t is not null) return t.go;
			}
			// A path that matches nothing gives a placeholder object here, kept per path, instead
			// of Unity's null; its root kind is 2, so it compares equal to null yet can still be
			// used.
			if (!Engine.placeholders.TryGetValue(path, out var p) || p.destroyed) Engine.placeholders[path] = p = new GameObject(parts[^1], 2);
			return p;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.roots.ToArray().SelectMany(r => r.Tree(false)).Where(g => g.tag == tag).ToArray();
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform up;
		internal readonly List<Transform> kids = new List<Transform>();
		public Vector3 localPosition = Vector3.zero, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent { get => up; set => SetParent(value, true); }
		internal Transform root => up is null ? this : up.root;
		public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
		internal void SetParent(Transform p, bool worldPositionStays)
		{
			for (var a = p; a is not null; a = a.up) if (ReferenceEquals(a, this)) return;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			if (up is null) Engine.roots.Remove(go); else up.kids.Remove(this);
			up = p;
			if (p is null) { if (go.kind == 0) Engine.roots.Add(go); } else p.kids.Add(this);
			if (worldPositionStays) { position = wp; rotation = wr; localScale = Scale(up?.lossyScale ?? Vector3.one, ws, true); }
			Engine.SyncTree(go);
		}
		internal Vector3 lossyScale { get { var s = up?.lossyScale ?? Vector3.one; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); } }
		public Quaternion rotation { get => up is null ? localRotation : up.rotation * localRotation; set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value; }
		internal Vector3 position
		{
			get => up is null ? localPosition : up.position + up.rotation * Scale(up.lossyScale, localPosition, false);
			set => localPosition = up is null ? value : Scale(up.lossyScale, Quaternion.Inverse(up.rotation) * (value - up.position), true);
		}
		static Vector3 Scale(Vector3 s, Vector3 v, bool div) => div ? new Vector3(D(v.x, s.x), D(v.y, s.y), D(v.z, s.z)) : new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		static float D(float a, float b) => b == 0 ? 0 : a / b;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				var k = t.kids.FirstOrDefault(c => c.name == part && !c.destroyed);
				// Missing children along the path are created and parented in this stub, so this
				// Find never gives null, unlike Unity's Transform.Find, which returns null for a
				// missing child.
				if (k is null) { var g = new GameObject(part); k = g.transform; k.SetParent(t, false); }
				t = k;
			}
			return t;
		}
	}
}
