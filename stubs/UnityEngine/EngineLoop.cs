// Stands in for the Unity player's frame loop: life-cycle calls, coroutines, Invoke, deferred Destroy, level loading,
// Time, and the scene data Unity's deserializer would give a new component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, float due)> s_Destroys = new List<(Object, float)>();
		internal static string s_PendingLevel;
		internal static int s_Frame;
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();

		public static Action<string> LevelLoader;

		public static void Frame(float deltaTime = 0.04f)
		{
			Time.Advance(deltaTime);
			s_Frame++;
			MonoBehaviour[] list = s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in list)
				if (!mb.m_Started && Live(mb)) { mb.m_Started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in list) if (mb.m_Started && Live(mb)) Call(mb, "Update");
			StepRoutines(list, false);
			foreach (MonoBehaviour mb in list)
				foreach (Invocation inv in mb.m_Invokes.ToArray())
				{
					if (mb.m_Destroyed || Time.time < inv.due || !mb.m_Invokes.Contains(inv)) continue;
					if (inv.rate < 0) mb.m_Invokes.Remove(inv);
					else inv.due += Math.Max(inv.rate, 0.0001f);
					MethodInfo m = FindMethod(mb.GetType(), inv.name, null);
					if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.name + " couldn't be called.");
					else Invoke(mb, m, null);
				}
			foreach (MonoBehaviour mb in list) if (mb.m_Started && Live(mb)) Call(mb, "LateUpdate");
			StepRoutines(list, true);
			foreach (var d in s_Destroys.ToArray())
			{
				if (d.due > Time.time) continue;
				s_Destroys.Remove(d);
				if (d.obj is GameObject go) go.DestroyNow();
				else if (d.obj is Component c && !(c is Transform)) c.DestroyNow(c.gameObject.activeInHierarchy);
			}
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				foreach (GameObject g in Roots()) if (!g.m_DontDestroy) g.DestroyNow();
				LevelLoader?.Invoke(level);
			}
		}

		// a blank object standing for scene data, as a component's unset fields get (the player builds prefab content with it)
		public static GameObject SceneObject(string name, Transform parent)
		{
			var go = new GameObject(name) { m_SceneData = true };
			go.transform.SetParentRaw(parent);
			return go;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Ceiling(seconds / 0.04f - 0.001f); i > 0; i--) Frame(0.04f);
		}

		public static void Reset()
		{
			foreach (GameObject g in Roots()) g.DestroyNow();
			Resources.Prefabs.Clear();
			s_Destroys.Clear();
			s_PendingLevel = null;
			Time.Reset();
		}

		static GameObject[] Roots() { return GameObject.s_All.Where(g => g.transform.parent == null).ToArray(); }
		static bool Live(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static void StepRoutines(MonoBehaviour[] list, bool endOfFrame)
		{
			foreach (MonoBehaviour mb in list)
				foreach (Routine r in mb.m_Coroutines.ToArray())
					if (r.Ready(endOfFrame)) r.Step();
		}

		// Calls a life-cycle method (no parameters); an IEnumerator result runs as a coroutine, as Unity does for Start.
		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, null);
			if (m == null || m.GetParameters().Length != 0) return;
			if (Invoke(mb, m, null) is IEnumerator e) mb.StartCoroutine(e);
		}

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			var key = (type, name, arg != null);
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (arg != null ? 1 : 0)) ?? ms.FirstOrDefault();
			}
			return s_Methods[key] = found;
		}

		internal static object Invoke(object target, MethodInfo m, object arg)
		{
			try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal class Invocation { public string name; public float due, rate; }

		internal class Routine : Coroutine
		{
			public string name;
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public bool done;
			object m_Wait;
			float m_Until;
			int m_Frame;

			public bool Ready(bool endOfFrame)
			{
				if (done) return false;
				if (m_Wait is WaitForEndOfFrame) return endOfFrame;
				if (endOfFrame || m_Frame == s_Frame) return false;
				if (m_Wait is WaitForSeconds) return Time.time >= m_Until;
				if (m_Wait is WWW w) return w.isDone;
				if (m_Wait is Routine r) return r.done;
				return true;
			}

			public void Step()
			{
				m_Frame = s_Frame;
				while (stack.Count > 0)
				{
					IEnumerator e = stack.Peek();
					bool more;
					try { more = e.MoveNext(); }
					catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
					if (!more) { stack.Pop(); continue; }
					object y = e.Current;
					if (y is IEnumerator nested) { stack.Push(nested); continue; }
					if (y is WaitForSeconds ws) m_Until = Time.time + ws.m_Seconds;
					m_Wait = y;
					return;
				}
				Stop();
			}

			public void Stop()
			{
				done = true;
				owner.m_Coroutines.Remove(this);
			}
		}
	}

	// What Unity's deserializer gives a component: its serialized fields filled, and copied by Instantiate.
	internal static class Serialized
	{
		/// <summary>
		/// Nested serializable classes and reference fields stop being filled far sooner than in
		/// Unity's serializer, whose nesting limit is 7.
		/// </summary>
		const int MaxDepth = 2;
		static int s_Depth;

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		internal static void Fill(Component c) { Fill(c, c.gameObject); }

		static void Fill(object o, GameObject go)
		{
			s_Depth++;
			try
			{
				foreach (FieldInfo f in Fields(o.GetType()))
				{
					if (!IsSerialized(f) || !ReferenceEquals(f.GetValue(o), null)) continue;
					Type t = f.FieldType;
					if (t == typeof(string)) f.SetValue(o, "");
					else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
					else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
					{
						if (s_Depth > MaxDepth || t.IsAbstract || f.IsDefined(typeof(HideInInspector))) continue; // hidden: no scene points it anywhere
						// An unassigned GameObject or Component field gets a fresh blank object
						// here, whereas Unity's deserializer leaves such a field null.
						var child = EngineLoop.SceneObject(f.Name, f.Name.EndsWith("Prefab") ? PrefabHolder(go) : go.transform);
						f.SetValue(o, t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)child.AddComponent(t));
					}
					else if (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
						&& !(t.Namespace ?? "").StartsWith("System") && t.GetConstructor(Type.EmptyTypes) != null && s_Depth <= MaxDepth)
					{
						object v = Activator.CreateInstance(t);
						Fill(v, go);
						f.SetValue(o, v);
					}
				}
			}
			finally { s_Depth--; }
		}

		// a prefab a component clones (a field named so) is an asset, out of the scene: kept in an inactive holder beside it
		static Transform PrefabHolder(GameObject go)
		{
			for (int i = 0; i < go.transform.childCount; i++)
				if (go.transform.GetChild(i).name == "(prefabs)") return go.transform.GetChild(i);
			var holder = EngineLoop.SceneObject("(prefabs)", go.transform);
			holder.SetActive(false);
			return holder.transform;
		}

		internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				if (IsSerialized(f) || f.DeclaringType.Assembly == typeof(Object).Assembly && !f.IsStatic && !f.IsInitOnly)
					f.SetValue(dst, Map(f.GetValue(src), map));
			if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : v;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) copy.Add(Map(x, map));
				return copy;
			}
			// An instance of a [Serializable] class is shared between original and clone here,
			// whereas Unity's Instantiate gives the clone its own copy.
			return v;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Advances by each frame's step, not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			unscaledDeltaTime = dt;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f; timeScale = 1f; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }
	public class Coroutine { }
}
