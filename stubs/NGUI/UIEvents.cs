// Stands in for NGUI's event side: UICamera (message delivery), EventDelegate, UIEventListener and NGUITools.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UICamera
{
	public static Camera mainCamera { get { return Camera.main; } }

	// Delivers an input message the way NGUI does: to every script on the object that has the method.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	// Kept as target and method name, as a saved onClick is, so an instantiated copy calls its own target.
	MonoBehaviour mTarget;
	string mMethodName;
	[NonSerialized] Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; mTarget = call.Target as MonoBehaviour; mMethodName = call.Method.Name; }
	EventDelegate() { }

	public void Execute()
	{
		if (mCallback == null && mTarget != null) mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mMethodName);
		if (mCallback != null) mCallback();
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback call) { list.Clear(); return Add(list, call); }

	public static EventDelegate Add(List<EventDelegate> list, Callback call)
	{
		EventDelegate d = new EventDelegate(call);
		list.Add(d);
		return d;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent) { return Attach(parent, new GameObject()); }

	// An instance of the prefab, placed at the parent's origin (NGUI resets the child's local transform).
	public static GameObject AddChild(GameObject parent, GameObject prefab) { return Attach(parent, (GameObject)UnityEngine.Object.Instantiate(prefab)); }

	static GameObject Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return go;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}
