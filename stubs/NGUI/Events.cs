// Stand-in for the NGUI interface library: UICamera turns the host's pointer into NGUI events
// (OnPress, OnDrag, OnClick) on the collider it hits; UIButton and UIEventTrigger answer them by
// running their EventDelegates (a target script and a method name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>On a UI camera object. The first enabled one reads mouse button 0 each Update and
/// raycasts through every enabled UI camera (highest depth first, its culling mask as layers).</summary>
public class UICamera : MonoBehaviour
{
	/// <summary>The camera through which the latest event's object was found.</summary>
	public static Camera currentCamera;

	static readonly List<UICamera> list = new List<UICamera>();
	[NonSerialized] GameObject pressed;
	[NonSerialized] Camera pressedCamera;
	[NonSerialized] Vector3 lastPosition;

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); pressed = null; }

	void Update()
	{
		list.RemoveAll(c => c == null);
		if (list[0] != this) return;
		Vector3 mouse = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			pressed = ObjectUnderPointer(out pressedCamera);
			lastPosition = mouse;
			Notify(pressed, pressedCamera, "OnPress", true);
		}
		else if (pressed != null && mouse != lastPosition)
		{
			Vector2 delta = mouse - lastPosition;
			lastPosition = mouse;
			Notify(pressed, pressedCamera, "OnDrag", delta);
		}
		if (Input.GetMouseButtonUp(0) && pressed != null)
		{
			GameObject released = pressed;
			pressed = null;
			Notify(released, pressedCamera, "OnPress", false);
			Camera cam;
			if (ObjectUnderPointer(out cam) == released) Notify(released, cam, "OnClick", null);
		}
	}

	static GameObject ObjectUnderPointer(out Camera cam)
	{
		foreach (UICamera ui in list.Where(c => c != null).OrderByDescending(c => c.camera != null ? c.camera.depth : 0f))
		{
			cam = ui.camera;
			if (cam == null || !cam.enabled || !ui.gameObject.activeInHierarchy) continue;
			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, cam.farClipPlane, cam.cullingMask))
				return hit.collider.gameObject;
		}
		cam = null;
		return null;
	}

	static void Notify(GameObject go, Camera cam, string message, object arg)
	{
		if (go == null) return;
		currentCamera = cam;
		if (arg == null) go.SendMessage(message);
		else go.SendMessage(message, arg);
	}
}

/// <summary>A call of a target script's method by name (private ones too), as wired in the inspector.</summary>
[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		MethodInfo method = null;
		for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
			method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (method == null)
		{
			Debug.Log("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
			return;
		}
		try { method.Invoke(target, null); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnPress(bool pressed) { if (enabled) EventDelegate.Execute(pressed ? onPress : onRelease); }
	void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}
