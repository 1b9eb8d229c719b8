// Stand-in for Unity's rendering, GUI, sound and animation: these hold state only (nothing is
// drawn or heard), plus WWW, which makes a real HTTP GET.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public int renderQueue;
		[SerializeField] Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		[SerializeField] Dictionary<string, Color> colors = new Dictionary<string, Color>();
		[SerializeField] Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
			textures = new Dictionary<string, Texture>(source.textures); colors = new Dictionary<string, Color>(source.colors); floats = new Dictionary<string, float>(source.floats);
		}
		public void SetTexture(string prop, Texture t) { if (prop == "_MainTex") mainTexture = t; else textures[prop] = t; }
		public Texture GetTexture(string prop) { Texture t; return prop == "_MainTex" ? mainTexture : textures.TryGetValue(prop, out t) ? t : null; }
		public void SetColor(string prop, Color c) { if (prop == "_Color") color = c; else colors[prop] = c; }
		public Color GetColor(string prop) { Color c; return prop == "_Color" ? color : colors.TryGetValue(prop, out c) ? c : Color.white; }
		public void SetFloat(string prop, float v) { floats[prop] = v; }
		public float GetFloat(string prop) { float v; return floats.TryGetValue(prop, out v) ? v : 0f; }
		public bool HasProperty(string prop) { return true; }
		public void SetTextureOffset(string prop, Vector2 o) { mainTextureOffset = o; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4, RGB565 = 7 }
	public class Texture : Object
	{
		public int width = 1, height = 1;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public bool LoadImage(byte[] data)
		{
			// Width and height from a PNG header; the pixels are not kept.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
		public void SetPixel(int x, int y, Color c) { }
		public Color GetPixel(int x, int y) { return Color.white; }
		public void Apply() { }
	}
	public class RenderTexture : Texture { }
	public class Cubemap : Texture
	{
		public Cubemap(int size, TextureFormat format, bool mipmap) { width = height = size; }
	}
	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
		public Vector3[] vertices = new Vector3[0];
	}
	public class MeshFilter : Component
	{
		public Mesh mesh, sharedMesh;
	}

	public class Renderer : Component
	{
		[SerializeField] bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material[] sharedMaterials = new Material[0];
		public bool castShadows, receiveShadows;
		public int sortingOrder;
		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public bool isVisible { get { return isEnabled && gameObject.activeInHierarchy; } }
		/// <summary>The collider's world box where there is one, else a unit box at the position.</summary>
		public Bounds bounds
		{
			get
			{
				Collider c = GetComponent<Collider>();
				return c != null ? c.bounds : new Bounds(transform.position, transform.lossyScale);
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 p) { }
		public void SetVertexCount(int count) { }
	}
	public class TrailRenderer : Renderer { public float time; }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor;
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return HitTest(screenPosition, null); }
		public virtual bool HitTest(Vector3 screenPosition, Camera camera) { return false; }
	}
	/// <summary>A screen-space picture: pixelInset is in pixels about the transform's viewport position.</summary>
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = Color.grey;
		public Rect pixelInset;
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
		public override bool HitTest(Vector3 screenPosition, Camera camera)
		{
			return isActiveAndEnabled && GetScreenRect().Contains(screenPosition);
		}
	}
	public class GUIText : GUIElement { public string text = ""; }

	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8 }
	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current { get; internal set; } = new Event();
	}
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public class GUIStyle { public int fontSize; }
	public class GUIContent { public string text; public GUIContent(string text) { this.text = text; } }
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static int depth;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode mode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode mode, bool alphaBlend) { }
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
	}
	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
	}
	public static class Graphics
	{
		/// <summary>Nothing is drawn: the picture and its screen rect go into Host.Drawn, this frame's OnGUI drawings.</summary>
		public static void DrawTexture(Rect screenRect, Texture texture) { Host.Drawn.Add(new KeyValuePair<Texture, Rect>(texture, screenRect)); }
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { DrawTexture(screenRect, texture); }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f;
		public LightType type = LightType.Point;
	}
	public class LensFlare : Behaviour { public float brightness = 1f; }
	public class Projector : Behaviour { public Material material; }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop = true, playOnAwake = true;
		public float startSpeed, startSize = 1f, emissionRate = 10f;
		public Color startColor = Color.white;
		public bool enableEmission = true;
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Emit(int count) { }
		public void Clear() { }
	}
	public class ParticleEmitter : Component { public bool emit; }

	public class AudioClip : Object { public float length = 1f; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, dopplerLevel = 1f, time, panLevel, spatialBlend;
		public bool loop, playOnAwake = true, mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public class AnimationClip : Object { public float length = 1f; public WrapMode wrapMode; }
	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, weight, length = 1f, normalizedTime;
		public bool enabled;
		public WrapMode wrapMode;
	}
	/// <summary>Legacy animation: clips by name, each with a state; Play marks the one that plays.</summary>
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		public List<string> clipNames = new List<string>();
		[NonSerialized] Dictionary<string, AnimationState> states;
		public string playing { get; private set; }
		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states == null) states = clipNames.ToDictionary(n => n, n => new AnimationState { name = n });
				return states;
			}
		}
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!States.TryGetValue(name, out s)) { s = new AnimationState { name = name }; States[name] = s; }
				return s;
			}
		}
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play() { return Play(clip != null ? clip.name : clipNames.FirstOrDefault()); }
		public bool Play(string name)
		{
			if (name == null) return false;
			foreach (AnimationState s in States.Values) s.enabled = false;
			this[name].enabled = true;
			playing = name;
			return true;
		}
		public bool Play(string name, PlayMode mode) { return Play(name); }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public void Rewind() { }
		public void Sample() { }
		public System.Collections.IEnumerator GetEnumerator() { return States.Values.ToList().GetEnumerator(); }
	}
	public enum PlayMode { StopSameLayer, StopAll }

	public class RuntimeAnimatorController : Object { }
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion;
		public RuntimeAnimatorController runtimeAnimatorController;
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void Play(string state) { parameters["state"] = state; }
	}

	/// <summary>A real HTTP GET (through the proxy of the http_proxy setting where one is set), run in the background.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = ProxyFromEnvironment() }) { Timeout = TimeSpan.FromSeconds(10) };
		readonly System.Threading.Tasks.Task<byte[]> request;
		public string url { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			request = client.GetByteArrayAsync(url);
		}
		static System.Net.IWebProxy ProxyFromEnvironment()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			return string.IsNullOrEmpty(proxy) ? null : new System.Net.WebProxy(proxy);
		}
		public bool isDone { get { return request.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return request.IsFaulted || request.IsCanceled ? (request.Exception?.InnerException?.Message ?? "request failed") : null; } }
		public byte[] bytes { get { return request.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? request.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public void Dispose() { }
	}
}
