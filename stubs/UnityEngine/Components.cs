// Stands in for Unity's rendering, camera, GUI, audio, animation and physics: they keep their state and draw or play nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum PrimitiveType { Plane }
	public enum TextureFormat { RGB24 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader in this stub, unlike Unity, which returns null when no
		/// shader of that name is found.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		public void Apply() { }
		/// <summary>
		/// Copies nothing in this stub, unlike Unity, which reads screen pixels into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		/// <summary>
		/// Gives an empty array in this stub, unlike Unity, which returns the texture encoded as
		/// PNG bytes.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Material(Material source) { shader = source.shader; m_Props = new Dictionary<string, object>(source.m_Props); }
		internal Material() { }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		T Get<T>(string key, T fallback) { return m_Props.TryGetValue(key, out object v) ? (T)v : fallback; }
		public bool HasProperty(string propertyName) { return m_Props.Keys.Any(k => k == propertyName || k.StartsWith(propertyName + "/")); }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTexture(string propertyName, Texture texture) { m_Props[propertyName] = texture; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "/offset", Vector2.zero); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Props[propertyName + "/offset"] = offset; }
		public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "/scale", new Vector2(1, 1)); }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_Props[propertyName + "/scale"] = scale; }
	}

	public class Mesh : Object { }
	public class AnimationClip : Object { }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		Material[] m_Materials = { new Material() };
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// Bounds here are always of zero size at the object's position, unlike Unity, whose bounds
		/// span the rendered mesh in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Material material { get { return m_Materials[0]; } set { m_Materials = new[] { value }; } }
		public Material[] materials { get { return m_Materials; } set { m_Materials = value; } }
	}

	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class ParticleAnimator : Component { }
	public class ParticleEmitter : Component { public bool emit { get; set; } = true; }

	public class LineRenderer : Renderer
	{
		readonly Dictionary<int, Vector3> m_Positions = new Dictionary<int, Vector3>();
		Color m_Start, m_End;
		public void SetColors(Color start, Color end) { m_Start = start; m_End = end; }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
	}

	public class Light : Behaviour { public float intensity { get; set; } = 1f; }

	public static class RenderSettings { public static Color ambientLight { get; set; } }

	public class Camera : Behaviour
	{
		public bool isOrthoGraphic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		public static Camera main
		{
			get { return (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).tag == "MainCamera"); }
		}

		// A plain orthographic mapping: orthographicSize world units from the centre to the top of the view.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// isOrthoGraphic is not consulted, so a perspective camera is mapped orthographically
			// too, unlike Unity, which uses its perspective projection.
			float k = orthographicSize * 2 / pixelHeight;
			return transform.position + transform.rotation * new Vector3((p.x - pixelWidth / 2f) * k, (p.y - pixelHeight / 2f) * k, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float k = pixelHeight / (orthographicSize * 2);
			return new Vector3(v.x * k + pixelWidth / 2f, v.y * k + pixelHeight / 2f, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z)); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
	}

	public class GUIStyleState { public Texture2D background; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public bool stretchHeight, stretchWidth;
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, Texture image, GUIStyle style) { }
		/// <summary>
		/// Never reports a click in this stub, unlike Unity, which returns true when the button is
		/// clicked.
		/// </summary>
		public static bool Button(Rect position, Texture image, GUIStyle style) { return false; }
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		internal bool m_Playing;
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public int layer { get; set; }
		public float length { get; internal set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		internal float m_End = -1f;
		public static implicit operator bool(AnimationState s) { return s != null; }
	}

	// Plays nothing: a state counts as playing until its length has passed (always, when it loops).
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name]
		{
			get { return m_States.FirstOrDefault(x => x.name == name); }
		}
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
		/// <summary>
		/// The clip is ignored, so every state keeps length 0 and a Play that does not loop ends at
		/// once, unlike Unity, where the state takes the clip's length.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName) { if (this[newName] == null) m_States.Add(new AnimationState { name = newName }); }

		public bool isPlaying { get { return m_States.Any(s => IsPlaying(s.name)); } }
		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			if (s == null || s.m_End < 0) return false;
			WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
			return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || Time.time < s.m_End;
		}

		public bool Play() { return m_States.Count > 0 && Play(m_States[0].name); }
		public bool Play(string animation)
		{
			AnimationState st = this[animation];
			if (st == null) return false;
			foreach (AnimationState s in m_States) s.m_End = -1f;
			st.m_End = Time.time + (st.speed > 0 ? st.length / st.speed : 0f);
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public AnimationState PlayQueued(string animation)
		{
			float start = m_States.Where(s => IsPlaying(s.name)).Select(s => s.m_End).DefaultIfEmpty(Time.time).Max();
			AnimationState st = this[animation];
			if (st == null) return null;
			st.m_End = start + (st.speed > 0 ? st.length / st.speed : 0f);
			return st;
		}
		public void Stop() { foreach (AnimationState s in m_States) s.m_End = -1f; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.m_End = -1f; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float height { get; set; } = 2f;
		public float radius { get; set; } = 0.5f;
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits nothing in this stub, unlike Unity, which casts the ray against the scene's
		/// colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return new RaycastHit[0]; }
	}
}
