// Stand-in for Unity's Camera, Screen and Input: projections that agree with each other, and an
// input state that the host sets each frame (mouse, keys, touch 0 mirroring the pointer).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;

		public static Camera main
		{
			get { return Host.SceneObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelHeight == 0f ? 1f : pixelWidth / pixelHeight; } }

		Vector3 ToCameraSpace(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		float HalfHeightAt(float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 c = ToCameraSpace(world);
			float hh = HalfHeightAt(c.z), hw = hh * aspect;
			if (hh == 0f) return new Vector3(0.5f, 0.5f, c.z);
			return new Vector3(0.5f + c.x / hw * 0.5f, 0.5f + c.y / hh * 0.5f, c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 v = WorldToViewportPoint(world);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfHeightAt(v.z), hw = hh * aspect;
			Vector3 c = new Vector3((v.x - 0.5f) * 2f * hw, (v.y - 0.5f) * 2f * hh, v.z);
			return transform.position + transform.rotation * c;
		}
		public Vector3 ScreenToViewportPoint(Vector3 s)
		{
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic)
				return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
			Vector3 p = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
			// Unity starts a perspective ray on the camera's near clip plane; this stub starts it
			// at the camera's position, with the same direction.
			return new Ray(transform.position, p - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 and writable here, unlike Unity, where Screen.width and height are
		/// read-only and report the actual window size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		internal static Vector3 mouse, lastMouse;
		internal static bool[] buttons = new bool[3], buttonsBefore = new bool[3];
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>The text typed this frame.</summary>
		public static string inputString { get; internal set; } = "";
		public static bool GetMouseButton(int b) { return buttons[b]; }
		public static bool GetMouseButtonDown(int b) { return buttons[b] && !buttonsBefore[b]; }
		public static bool GetMouseButtonUp(int b) { return !buttons[b] && buttonsBefore[b]; }
		public static bool GetKeyDown(KeyCode k) { return keys.Contains(k) && !keysBefore.Contains(k); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyOf(name)); }

		/// <summary>A key by Unity's names ("escape", "space", "a", "up") or by its KeyCode name.</summary>
		public static KeyCode KeyOf(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": case "return": return KeyCode.Return;
			}
			KeyCode k;
			// An unknown name gives KeyCode.None, so GetKeyDown(string) returns false, unlike
			// Unity, which throws an ArgumentException for an unknown key name.
			return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
		}

		/// <summary>Touch 0 mirrors the host's pointer: present while it is down and on the frame it goes up.</summary>
		public static int touchCount { get { return buttons[0] || buttonsBefore[0] ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and the result always describes touch 0, unlike Unity, which throws
		/// for an index outside touchCount.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			TouchPhase phase = !buttons[0] ? TouchPhase.Ended : !buttonsBefore[0] ? TouchPhase.Began
				: mouse != lastMouse ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { fingerId = 0, position = mouse, deltaPosition = mouse - lastMouse, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
		}
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
	}
}
