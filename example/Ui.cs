// Helpers that build scene objects in code: NGUI widgets in pixels under "UI Root", plain
// world objects, and blank art (textures, clips) where the scripts want some.
using UnityEngine;

namespace Example
{
	public static class Ui
	{
		/// <summary>"UI Root" (one unit a pixel, far below the world) with its orthographic "UICamera" carrying UICamera.</summary>
		public static Transform Root()
		{
			GameObject root = new GameObject("UI Root");
			root.transform.position = new Vector3(0, -5000, 0);
			root.transform.localScale = Vector3.one * (2f / Screen.height);
			GameObject cam = Node(root.transform, "UICamera", 0, 0, -1000);
			Camera c = cam.AddComponent<Camera>();
			c.orthographic = true;
			c.orthographicSize = 1f;
			c.nearClipPlane = 0.1f;
			c.farClipPlane = 10f;
			cam.AddComponent<UICamera>();
			return root.transform;
		}

		public static GameObject Node(Transform parent, string name, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, z);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			return go;
		}

		public static T Widget<T>(Transform parent, string name, float x, float y, int w = 100, int h = 40) where T : UIWidget
		{
			T widget = Node(parent, name, x, y).AddComponent<T>();
			widget.width = w;
			widget.height = h;
			return widget;
		}

		/// <summary>A clickable sprite: a widget with a box collider of its size.</summary>
		public static GameObject Button(Transform parent, string name, float x, float y, int w = 120, int h = 50)
		{
			GameObject go = Widget<UISprite>(parent, name, x, y, w, h).gameObject;
			go.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
			return go;
		}

		public static UILabel Label(Transform parent, string name, float x, float y, string text = "")
		{
			UILabel label = Widget<UILabel>(parent, name, x, y, 200, 30);
			label.text = text;
			return label;
		}

		public static UITexture Texture(Transform parent, string name, float x, float y, int w = 100, int h = 100)
		{
			UITexture t = Widget<UITexture>(parent, name, x, y, w, h);
			t.mainTexture = Blank(name);
			return t;
		}

		public static Texture2D Blank(string name) { return new Texture2D(1, 1) { name = name }; }
		public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

		/// <summary>"Main Camera" tagged MainCamera, with an AudioListener.</summary>
		public static Camera MainCamera(Vector3 position)
		{
			GameObject go = Node(null, "Main Camera", position.x, position.y, position.z);
			go.tag = "MainCamera";
			go.AddComponent<AudioListener>();
			return go.AddComponent<Camera>();
		}

		/// <summary>The loading curtain NGUI_LoadingUP with its upper and lower screens.</summary>
		public static LoadingScreen Curtain(Transform uiRoot)
		{
			GameObject go = Node(uiRoot, "NGUI_LoadingUP");
			LoadingScreen loading = go.AddComponent<LoadingScreen>();
			loading.UpperScreen = Texture(go.transform, "UpperScreen", 0, 0, 1280, 800).gameObject;
			loading.LowerScreen = Texture(go.transform, "LowerScreen", 0, -234, 1280, 300).gameObject;
			loading.TransitionSound = Clip("Transition");
			return loading;
		}
	}
}
