// Stand-in for the Unity engine: the player loop (life cycle, coroutines, invokes, destroys, scene loads) and the host's driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
	/// <summary>Scene and prefab content the code does not add itself; filled by the host.</summary>
	public static class AssetTable
	{
		public static readonly Dictionary<string, List<(string path, Type script, bool enabled)>> Scenes = new Dictionary<string, List<(string, Type, bool)>>();
		public static readonly Dictionary<string, List<Type>> Prefabs = new Dictionary<string, List<Type>>();
		// A script saved disabled (enabled false) gets no OnEnable or Start until the code enables it.
		public static void Scene(string scene, string path, Type script, bool enabled = true) { if (!Scenes.TryGetValue(scene, out var l)) Scenes[scene] = l = new List<(string, Type, bool)>(); l.Add((path, script, enabled)); }
		public static void Prefab(string name, params Type[] scripts) { if (!Prefabs.TryGetValue(name, out var l)) Prefabs[name] = l = new List<Type>(); l.AddRange(scripts); }
		/// <summary>A prefab's child as saved: its scripts, and whether it is saved hidden.</summary>
		public static readonly Dictionary<string, List<(string path, bool hidden, Type[] scripts)>> Parts = new Dictionary<string, List<(string, bool, Type[])>>();
		public static void Part(string prefab, string path, bool hidden, params Type[] scripts) { if (!Parts.TryGetValue(prefab, out var l)) Parts[prefab] = l = new List<(string, bool, Type[])>(); l.Add((path, hidden, scripts)); }
		/// <summary>The saved path, below a script's object, of the object behind one of its fields (else the field's name).</summary>
		public static readonly Dictionary<(Type script, string field), string> Fields = new Dictionary<(Type, string), string>();
	}

	/// <summary>The host's part of the player: scenes, frames, keys, quit.</summary>
	public static class UnityHost
	{
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested { get; internal set; }
		public static IReadOnlyList<GameObject> Roots => Engine.roots.ToArray();
		public static bool LoadScene(string name) => Engine.Load(name);
		public static void Frame(float deltaTime = -1) => Engine.Frame(deltaTime);
		public static void KeyDown(KeyCode key) => Input.next.Add(key);
		public static void Reset()
		{
			foreach (var r in Engine.roots.ToArray()) Engine.DestroyNow(r);
			Engine.roots.Clear(); Engine.all.Clear(); Engine.coroutines.Clear(); Engine.invokes.Clear(); Engine.pending.Clear();
			Engine.placeholders.Clear(); Engine.assets.Clear(); Engine.level = null; Errors.Clear(); QuitRequested = false;
			Time.Reset(); Input.next.Clear(); Input.Clear(); Application.loadedLevelName = ""; PlayerPrefs.data = null;
		}
	}

	internal static class Engine
	{
		internal static readonly object Go = new object();
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal class Inv { public MonoBehaviour b; public string m; public float at; }
		internal static readonly List<Inv> invokes = new List<Inv>();
		internal static readonly List<(Object o, float at)> pending = new List<(Object, float)>();
		internal static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static string level;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static bool Call(object target, string name, object arg = null)
		{
			int argc = arg == null ? 0 : 1;
			var key = (target.GetType(), name, argc);
			if (!methods.TryGetValue(key, out var m))
				for (var t = key.Item1; t != null && m == null; t = t.BaseType)
					methods[key] = m = t.GetMethods(All).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
						.OrderBy(x => x.GetParameters().Length == argc ? 0 : 1).FirstOrDefault();
			if (m == null) return false;
			try
			{
				var ps = m.GetParameters();
				var r = m.Invoke(target, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
				if (r is IEnumerator e && name == "Start") StartCoroutine((MonoBehaviour)target, e);
			}
			catch (Exception x) { Report(x is TargetInvocationException t ? t.InnerException : x, target + "." + name); }
			return true;
		}
		internal static void Report(Exception x, string where)
		{
			lock (UnityHost.Errors) UnityHost.Errors.Add(x);
			Debug.LogError("Exception in " + where + ": " + x);
		}

		internal static void Sync(MonoBehaviour b)
		{
			if (b.Gone) return;
			bool act = b.go.InScene;
			if (act && !b.awoken) { b.awoken = true; Call(b, "Awake"); if (b.destroyed) return; }
			bool want = act && b.enabled;
			if (want != b.live) { b.live = want; Call(b, want ? "OnEnable" : "OnDisable"); }
			if (!act) coroutines.ForEach(c => { if (ReferenceEquals(c.owner, b)) c.done = true; });
		}
		internal static void SyncTree(GameObject g)
		{
			foreach (var x in g.Tree(true).ToList()) foreach (var b in x.comps.OfType<MonoBehaviour>().ToList()) Sync(b);
		}

		static bool Core(Type t) => t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(object);
		static bool Skip(FieldInfo f) => f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false);
		// A saved reference can't reach a scene's script from elsewhere: such fields stay null until the code sets them.
		static bool SceneScript(Type t) => AssetTable.Scenes.Values.Any(l => l.Any(p => p.script != null && t.IsAssignableFrom(p.script)));
		[ThreadStatic] static List<Type> filling;
		internal static void Fill(Component c)
		{
			filling ??= new List<Type>();
			if (filling.Count > 6) return;
			filling.Add(c.GetType());
			try
			{
				for (var ty = c.GetType(); !Core(ty); ty = ty.BaseType)
					foreach (var f in ty.GetFields(All))
					{
						if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || Skip(f) || f.GetValue(c) != null) continue;
						var ft = f.FieldType; object v = null;
						if (ft == typeof(string)) v = "";
						else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
						else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
						{
							// A script of the same code on an ancestor is the one a prefab's saved reference to its
							// root's script holds; a scene's own script (a table, a lobby) is never a blank child.
							if (filling.Contains(ft) || ft.Assembly == c.GetType().Assembly)
								for (var a = c.transform.up; a is not null && v == null; a = a.up) v = a.go.Has(ft);
							if (v == null && !filling.Contains(ft) && !SceneScript(ft))
							{
								var k = c.transform.Find(AssetTable.Fields.TryGetValue((ty, f.Name), out var saved) ? saved : f.Name);
								v = ft == typeof(GameObject) ? k.go : ft == typeof(Transform) ? k : k.go.GetComponent(ft);
							}
						}
						if (v != null) f.SetValue(c, v);
					}
			}
			finally { filling.RemoveAt(filling.Count - 1); }
		}

		internal static Object Clone(Object o)
		{
			var src = o as GameObject ?? (o as Component)?.gameObject;
			if (src is null) return o;
			var map = new Dictionary<Object, Object>();
			var copy = Copy(src, map);
			foreach (var p in map) if (p.Key is Component a && a is not Transform) CopyFields(a, p.Value, map, 0);
			foreach (var x in copy.Tree(true)) x.kind = 0;
			copy.name = src.name + "(Clone)";
			roots.Add(copy);
			SyncTree(copy);
			return map[o];
		}
		static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name, 1) { self = s.self, tag = s.tag, layer = s.layer };
			map[s] = g; map[s.transform] = g.transform;
			var t = g.transform;
			t.localPosition = s.transform.localPosition; t.localRotation = s.transform.localRotation; t.localScale = s.transform.localScale;
			foreach (var c in s.comps.ToList()) if (c is not Transform && !c.destroyed)
				{
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.go = g; g.comps.Add(n); map[c] = n;
					if (n is Behaviour nb) nb.on = ((Behaviour)c).on;
					if (n is MonoBehaviour b) all.Add(b);
				}
			foreach (var k in s.transform.kids.ToList()) if (!k.destroyed) { var kt = Copy(k.go, map).transform; kt.up = t; t.kids.Add(kt); }
			return g;
		}
		static readonly object Keep = new object();
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			for (var ty = from.GetType(); ty != null && !Core(ty); ty = ty.BaseType)
				foreach (var f in ty.GetFields(All))
				{
					// Private fields without SerializeField are copied here as well, whereas
					// Unity's Instantiate carries over only serialized fields.
					if (Skip(f)) continue;
					var v = CopyVal(f.GetValue(from), map, depth);
					if (v != Keep) f.SetValue(to, v);
				}
		}
		static object CopyVal(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object u) return map.TryGetValue(u, out var r) ? r : u;
			if (v is Array a)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { var e = CopyVal(a.GetValue(i), map, depth); n.SetValue(e == Keep ? null : e, i); }
				return n;
			}
			var t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) { var c = CopyVal(e, map, depth); l.Add(c == Keep ? null : c); }
				return l;
			}
			if (depth > 4 || v is Delegate || t.Assembly == typeof(object).Assembly || !t.IsDefined(typeof(SerializableAttribute), false)) return Keep;
			var o = t.GetConstructor(All & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, o, map, depth + 1);
			return o;
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				var gs = g.Tree(true).ToList();
				var bs = gs.SelectMany(x => x.comps.OfType<MonoBehaviour>()).ToList();
				foreach (var b in bs) if (b.live) { b.live = false; Call(b, "OnDisable"); }
				foreach (var b in bs) if (b.awoken) Call(b, "OnDestroy");
				foreach (var x in gs) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
				var t = g.transform;
				if (t.up is null) roots.Remove(g); else t.up.kids.Remove(t);
				t.up = null;
			}
			else if (o is Component c)
			{
				// Unity also refuses to destroy a Transform, but it logs an error, while this stub
				// returns without a word.
				if (c is Transform) return;
				if (c is MonoBehaviour b) { if (b.live) { b.live = false; Call(b, "OnDisable"); } if (b.awoken) Call(b, "OnDestroy"); }
				c.destroyed = true; c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		internal static IEnumerable<Object> Live(Type t) =>
			roots.ToArray().SelectMany(r => r.Tree(false)).SelectMany(g => t == typeof(GameObject) ? new Object[] { g } : g.comps.Where(c => t.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)).Cast<Object>());

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator r)
		{
			if (r == null) return null;
			if (!b.go.InScene) { Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = b };
			c.stack.Push(r);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner.Gone) { c.done = true; return; }
				var w = c.wait;
				if (w != Go && (Time.frameCount <= c.frame || w is WaitForSeconds && Time.time < c.until || w is WWW x && !x.isDone || w is Coroutine s && !s.done)) return;
				var e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Report(ex, c.owner + " coroutine"); c.done = true; return; }
				c.wait = Go;
				if (!more) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
				var y = e.Current;
				if (y is IEnumerator n) { c.stack.Push(n); continue; }
				c.wait = y; c.frame = Time.frameCount;
				if (y is WaitForSeconds ws) c.until = Time.time + ws.seconds;
				return;
			}
		}

		internal static void Frame(float dt)
		{
			Time.Tick(dt);
			Input.Next();
			foreach (var i in invokes.ToArray())
			{
				if (i.b.Gone) { invokes.Remove(i); continue; }
				if (Time.time < i.at) continue;
				invokes.Remove(i);
				Call(i.b, i.m);
			}
			var bs = all.ToArray();
			foreach (var b in bs) if (b.live && !b.started && !b.Gone) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it on its fixed
			// time step, which can be zero or several times in one frame.
			foreach (var b in bs) if (b.live && b.started && !b.Gone) Call(b, "FixedUpdate");
			foreach (var b in bs) if (b.live && b.started && !b.Gone) Call(b, "Update");
			foreach (var c in coroutines.ToArray()) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (var b in bs) if (b.live && b.started && !b.Gone) Call(b, "LateUpdate");
			foreach (var p in pending.ToArray()) if (p.at <= Time.time) { pending.Remove(p); DestroyNow(p.o); }
			all.RemoveAll(b => b.destroyed);
			if (level != null) { var l = level; level = null; Load(l); }
		}

		internal static bool Load(string name)
		{
			foreach (var r in roots.ToArray()) DestroyNow(r);
			placeholders.Clear();
			Application.loadedLevelName = name;
			var made = new List<GameObject>();
			bool known = AssetTable.Scenes.TryGetValue(name, out var list);
			foreach (var (path, type, enabled) in list ?? new List<(string, Type, bool)>())
			{
				var parts = path.Split('/', 2);
				var root = made.FirstOrDefault(r => r.name == parts[0]);
				if (root is null) { made.Add(root = new GameObject(parts[0])); root.self = false; }
				var g = parts.Length > 1 ? root.transform.Find(parts[1]).gameObject : root;
				if (type != null) ((Behaviour)g.AddComponent(type)).enabled = enabled;
			}
			foreach (var r in made) r.SetActive(true);
			return known;
		}
	}
}
