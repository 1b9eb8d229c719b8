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
		/// <summary>
		/// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader
		/// it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		[SerializeField] Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string prop, Texture t) { if (prop == "_MainTex") mainTexture = t; else textures[prop] = t; }
	}

	public enum TextureFormat { RGB24 = 3, RGB565 = 7 }
	public class Texture : Object
	{
		public int width = 1, height = 1;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// JPG data gives false here, unlike Unity, which loads JPG as well as PNG.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			// Width and height from a PNG header; the pixels are not kept.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}
	public class Cubemap : Texture
	{
		public Cubemap(int size, TextureFormat format, bool mipmap) { width = height = size; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}
		/// <summary>
		/// This gives back the shared material itself, unlike Unity, which makes a copy of it for
		/// this renderer on first access; a change made through it therefore reaches every renderer
		/// that shares the material.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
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

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return HitTest(screenPosition, null); }
		public virtual bool HitTest(Vector3 screenPosition, Camera camera) { return false; }
	}
	/// <summary>A screen-space picture: pixelInset is in pixels about the transform's viewport position.</summary>
	public class GUITexture : GUIElement
	{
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

	public enum EventType { Repaint = 7 }
	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current { get; internal set; } = new Event();
	}
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawTexture(Rect position, Texture image) { }
	}
	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
	}
	public static class Graphics
	{
		/// <summary>Nothing is drawn: the picture and its screen rect go into Host.Drawn, this frame's OnGUI drawings.</summary>
		public static void DrawTexture(Rect screenRect, Texture texture) { Host.Drawn.Add(new KeyValuePair<Texture, Rect>(texture, screenRect)); }
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { DrawTexture(screenRect, texture); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, minDistance = 1f, dopplerLevel = 1f;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public enum WrapMode { Loop = 2, ClampForever = 8 }
	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public bool enabled;
	}
	/// <summary>Legacy animation: clips by name, each with a state; Play marks the one that plays.</summary>
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public WrapMode wrapMode;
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
				// An unknown name adds a new state here, unlike Unity, which returns null for a
				// clip the component does not hold.
				if (!States.TryGetValue(name, out s)) { s = new AnimationState { name = name }; States[name] = s; }
				return s;
			}
		}
		/// <summary>
		/// Any name that is not null gives true here, even one not in clipNames, unlike Unity,
		/// which returns false for a clip it cannot find.
		/// </summary>
		public bool Play(string name)
		{
			if (name == null) return false;
			foreach (AnimationState s in States.Values) s.enabled = false;
			this[name].enabled = true;
			playing = name;
			return true;
		}
		public System.Collections.IEnumerator GetEnumerator() { return States.Values.ToList().GetEnumerator(); }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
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
		public byte[] bytes { get { return request.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? request.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		/// <summary>
		/// Nothing is stopped here, unlike Unity, where Dispose aborts a download still running;
		/// the request goes on in the background.
		/// </summary>
		public void Dispose() { }
	}
}
