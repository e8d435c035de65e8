// Stand-in for the Unity engine: Object, Component, Behaviour, MonoBehaviour, coroutines and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string _name = "";
		internal bool destroyed;
		internal virtual bool Gone => destroyed;
		public virtual string name { get => _name; set => _name = value; }
		static bool Dead(Object o) => o is null || o.Gone;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => ReferenceEquals(this, o) || o is null && Gone;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().Name + ")";
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
		public static void Destroy(Object o) => Destroy(o, 0);
		public static void Destroy(Object o, float t) { if (o is not null) Engine.pending.Add((o, Time.time + t)); }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal override bool Gone => destroyed || go is null || go.Gone;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => go.SendMessage(m, v, o);
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled { get => on; set { if (on == value) return; on = value; if (this is MonoBehaviour b) Engine.Sync(b); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Inv { b = this, m = method, at = Time.time + time });
		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner; internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait = Engine.Go; internal float until; internal int frame; internal bool done;
	}
}
