// Stands in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_DontDestroy;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) EngineLoop.s_Destroys.Add((obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null) go.transform.root().gameObject.m_DontDestroy = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				list.AddRange(go.m_Components.Where(type.IsInstanceOfType));
			}
			return list.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object Instantiate(Object original)
		{
			GameObject go = original is Component c ? c.gameObject : original as GameObject;
			if (go == null) return (Object)original.MemberwiseClone();
			var map = new Dictionary<Object, Object>();
			GameObject clone = GameObject.CloneTree(go, null, map);
			clone.name = go.name + "(Clone)";
			clone.transform.position = go.transform.position;
			clone.transform.rotation = go.transform.rotation;
			foreach (var pair in map.ToArray())
				if (pair.Key is Component src && !(src is Transform)) Serialized.CopyFields(src, (Component)pair.Value, map);
			// scene data left unset below the prefab's depth limit is given now, as the clone comes alive
			foreach (var pair in map.ToArray())
				if (pair.Value is Component nc && !(nc is Transform)) Serialized.Fill(nc);
			clone.ActivateTree();
			return map[original];
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is Component c ? c.transform : ((GameObject)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		bool m_ActiveSelf = true;
		Transform m_Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			s_All.Add(this);
			m_Transform = new Transform();
			Attach(m_Transform);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf != value) ChangeActive(this, () => m_ActiveSelf = value);
		}
		public void SetActiveRecursively(bool state)
		{
			ChangeActive(this, () => { foreach (GameObject g in Tree()) g.m_ActiveSelf = state; });
		}

		// Runs `change` and then sends OnEnable/OnDisable to the objects of the tree whose activeInHierarchy changed.
		internal static void ChangeActive(GameObject root, System.Action change)
		{
			List<GameObject> nodes = root.Tree();
			bool[] before = nodes.Select(n => n.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < nodes.Count; i++)
				if (before[i] != nodes[i].activeInHierarchy) nodes[i].ActivateSelf(!before[i]);
		}

		internal void ActivateTree()
		{
			foreach (GameObject g in Tree()) if (g.activeInHierarchy) g.ActivateSelf(true);
		}

		void ActivateSelf(bool on)
		{
			foreach (Component c in m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
				if (on)
				{
					if (!mb.m_Awoken) { mb.m_Awoken = true; EngineLoop.Call(mb, "Awake"); }
					if (mb.enabled && activeInHierarchy) EngineLoop.Call(mb, "OnEnable");
				}
				else
				{
					mb.StopAllCoroutines();
					if (mb.enabled && mb.m_Awoken) EngineLoop.Call(mb, "OnDisable");
				}
			}
		}

		internal List<GameObject> Tree()
		{
			var list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform ch in list[i].m_Transform.m_Children) list.Add(ch.gameObject);
			return list;
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb)
			{
				EngineLoop.s_Behaviours.Add(mb);
				Serialized.Fill(c);
				if (activeInHierarchy && !c.m_Destroyed)
				{
					mb.m_Awoken = true;
					EngineLoop.Call(mb, "Awake");
					if (mb.enabled && activeInHierarchy && !c.m_Destroyed) EngineLoop.Call(mb, "OnEnable");
				}
			}
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null)
				?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("UnityEngine." + className)).FirstOrDefault(x => x != null);
			return AddComponent(t);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		internal Component GetComponent(Type t)
		{
			// Unity's GetComponent returns null when nothing matches; here a blank scene-data
			// object instead gains the missing component.
			Component c = m_Components.FirstOrDefault(x => t.IsInstanceOfType(x) && !x.m_Destroyed);
			// a blank object standing for scene data supplies what the game asks of it, as the prefab it stands for held it
			if (c == null && m_SceneData && !t.IsAbstract) c = AddComponent(t);
			return c;
		}
		internal bool m_SceneData;
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault() ?? (m_SceneData ? (T)GetComponent(typeof(T)) : null); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.m_Components)
				.OfType<T>().Where(c => !c.m_Destroyed).ToArray();
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in s_All)
			{
				if (!g.activeInHierarchy) continue;
				if (parts.Length == 1) { if (g.name == name) return g; }
				else if (g.m_Transform.parent == null && g.name == parts[0])
				{
					Transform t = g.m_Transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return s_All.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Unity's primitive gets a mesh filter, a mesh renderer and a collider matched to the
			// shape; here it gets only base Renderer and Collider components, whatever the type.
			var go = new GameObject(type.ToString());
			go.AddComponent<Renderer>();
			go.AddComponent<Collider>();
			return go;
		}

		public void SendMessage(string methodName, object value) { Send(methodName, value, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, options, false); }
		public void BroadcastMessage(string methodName, object parameter) { Send(methodName, parameter, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Send(methodName, null, options, true); }

		internal void Send(string methodName, object value, SendMessageOptions options, bool broadcast)
		{
			bool received = false;
			foreach (GameObject g in (broadcast ? Tree() : new List<GameObject> { this }).Where(x => x.activeInHierarchy))
				foreach (Component c in g.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour)) continue;
					MethodInfo m = EngineLoop.FindMethod(c.GetType(), methodName, value);
					if (m == null) continue;
					received = true;
					EngineLoop.Invoke(c, m, value);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, m_ActiveSelf = src.m_ActiveSelf, m_SceneData = src.m_SceneData };
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_Transform.SetLocal(src.m_Transform);
			if (parent != null) go.m_Transform.SetParentRaw(parent);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				if (nc is MonoBehaviour mb) EngineLoop.s_Behaviours.Add(mb);
				map[c] = nc;
			}
			foreach (Transform ch in src.m_Transform.m_Children.ToArray()) CloneTree(ch.gameObject, go.m_Transform, map);
			return go;
		}

		internal void DestroyNow()
		{
			foreach (GameObject g in Tree())
			{
				if (g.m_Destroyed) continue;
				bool act = g.activeInHierarchy;
				foreach (Component c in g.m_Components.ToArray()) c.DestroyNow(act);
				g.m_Destroyed = true;
				s_All.Remove(g);
			}
			m_Transform.SetParentRaw(null);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool active { get { return m_GameObject.active; } set { m_GameObject.active = value; } } // Unity 4: the GameObject's active

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() where T : Component { return m_GameObject.m_Components.OfType<T>().Where(c => !c.m_Destroyed).ToArray(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }

		internal void DestroyNow(bool active)
		{
			if (m_Destroyed) return;
			if (this is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				mb.m_Invokes.Clear();
				if (active && mb.enabled && mb.m_Awoken) EngineLoop.Call(mb, "OnDisable");
				if (mb.m_Awoken) EngineLoop.Call(mb, "OnDestroy");
				EngineLoop.s_Behaviours.Remove(mb);
			}
			m_Destroyed = true;
			m_GameObject.m_Components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.m_Awoken)
					EngineLoop.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		internal readonly List<EngineLoop.Routine> m_Coroutines = new List<EngineLoop.Routine>();
		internal readonly List<EngineLoop.Invocation> m_Invokes = new List<EngineLoop.Invocation>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value);
			var e = m == null ? null : EngineLoop.Invoke(this, m, value) as IEnumerator;
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine(e, methodName);
		}
		Coroutine StartCoroutine(IEnumerator routine, string name)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var r = new EngineLoop.Routine { name = name, owner = this };
			r.stack.Push(routine);
			m_Coroutines.Add(r);
			r.Step();
			return r;
		}
		public void StopCoroutine(string methodName) { foreach (var r in m_Coroutines.Where(x => x.name == methodName).ToArray()) r.Stop(); }
		public void StopCoroutine(Coroutine routine) { (routine as EngineLoop.Routine)?.Stop(); }
		public void StopAllCoroutines() { foreach (var r in m_Coroutines.ToArray()) r.Stop(); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_Invokes.Add(new EngineLoop.Invocation { name = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { m_Invokes.Clear(); }
		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.name == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
				GameObject.ChangeActive(gameObject, () => SetParentRaw(value));
				position = p;
				rotation = r;
				Vector3 ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}
		internal void SetParentRaw(Transform value)
		{
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = value;
			if (value != null) value.m_Children.Add(this);
		}
		internal void SetLocal(Transform t) { localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale; }
		internal Transform root() { return m_Parent == null ? this : m_Parent.root(); }

		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
		public void DetachChildren() { foreach (Transform t in m_Children.ToArray()) t.parent = null; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform parent = t;
				t = t.m_Children.FirstOrDefault(c => c.name == part);
				// a blank object standing for scene data holds the children the game looks for in it
				if (t == null && parent.gameObject.m_SceneData) t = EngineLoop.SceneObject(part, parent).transform;
				// Unity's Find gives null for a missing child; here only blank scene-data objects
				// create one instead.
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// Private here, while Unity's lossyScale is public.
		/// </summary>
		Vector3 lossyScale { get { Vector3 ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale; return Vector3.Scale(ps, localScale); } }

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		/// <summary>
		/// Read-only here, while Unity's Transform.up can also be set.
		/// </summary>
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Private here, while Unity's TransformPoint is public.
		/// </summary>
		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
	}
}
