// Stand-in only: the host's part of the Unity engine. The game never calls this class; the example and the
// tests do: frame stepping, input, screen size, build order, scene builders, registered assets, world reset.
// It also holds the engine's world (objects, behaviours, coroutines, invokes, pending destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the engine loop for the stub world: each Frame advances time and calls messages in a
	/// fixed order, from Start and FixedUpdate through Update, invokes, coroutines, LateUpdate and
	/// OnGUI to destroys and a pending level load. Messages are found by reflection and cached per
	/// type. Coroutines are stacks of enumerators resumed by their wait object. Instantiate
	/// deep-copies a hierarchy, remapping references that point inside it to the copies.
	/// </summary>
	public static class Host
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static object s_PendingLevel;
		internal static bool s_MakingAsset;

		// ---- what the host sets ----
		public static float FrameTime = 1f / 30f;
		public static readonly List<string> BuildOrder = new List<string>();
		public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		public static readonly Dictionary<string, string> HostNames = new Dictionary<string, string>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static bool EchoLog;
		public static string ResourcesFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Empties the world and resets time, input, scenes and saved data (kept under dataPath).</summary>
		public static void Reset(string dataPath = null)
		{
			foreach (var go in s_Objects.ToList()) { go.m_Destroyed = true; foreach (var c in go.m_Components) c.m_Destroyed = true; }
			s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_PendingDestroy.Clear();
			s_PendingLevel = null;
			BuildOrder.Clear(); SceneBuilders.Clear(); Assets.Clear(); HostNames.Clear(); Log.Clear(); Errors.Clear();
			Time.Reset(); Input.Reset(); Application.Reset(); UnityEngine.SceneManagement.SceneManager.Reset(); GUI.Reset(); Screen.width = 800; Screen.height = 480;
			Application.persistentDataPath = dataPath ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin");
			PlayerPrefs.Load();
			Physics.Reset();
			ResetHooks?.Invoke();
		}
		/// <summary>Stand-in services add their own reset here.</summary>
		public static event Action ResetHooks;

		/// <summary>Creates a prefab: an asset object that is not in the scene (no messages, not found) until instantiated.</summary>
		public static GameObject NewAsset(string name, params Type[] components)
		{
			s_MakingAsset = true;
			try { return new GameObject(name, components); } finally { s_MakingAsset = false; }
		}
		/// <summary>Makes an existing object and its children an asset (a prefab).</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			foreach (var g in Hierarchy(go)) g.m_IsAsset = true;
			return go;
		}

		// ---- input ----
		public static void MouseDown(Vector2 pos, int button = 0) { Input.Press(pos, button, true); }
		public static void MouseUp(Vector2 pos, int button = 0) { Input.Press(pos, button, false); }
		public static void MouseMove(Vector2 pos) { Input.s_MousePosition = pos; }
		/// <summary>Presses the mouse at pos for one frame and releases it the next.</summary>
		public static void Tap(Vector2 pos) { MouseDown(pos); Step(); MouseUp(pos); Step(); }
		public static void SetTouches(params Touch[] touches) { Input.s_Touches = touches; }
		public static void KeyDown(KeyCode key) { Input.Key(key, true); }
		public static void KeyUp(KeyCode key) { Input.Key(key, false); }
		public static void PressKey(KeyCode key) { KeyDown(key); Step(); KeyUp(key); Step(); }

		// ---- frames ----
		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
		public static void Run(float seconds) { int n = Mathf.CeilToInt(seconds / FrameTime - 1e-4f); Step(n); }
		/// <summary>Loads a level now (as the host does at start).</summary>
		public static void LoadLevel(string name) { s_PendingLevel = name; DoLoadLevel(); }

		static void Frame()
		{
			Time.Advance(FrameTime);
			GUI.BeginFrame();
			RunStarts();
			// Exactly one FixedUpdate and one physics step of FrameTime run per frame; Unity runs
			// FixedUpdate zero or more times a frame, as many fixed timesteps as the frame's time
			// covers.
			ForEachBehaviour(b => Call(b, "FixedUpdate", null));
			Physics.Simulate(FrameTime);
			RunStarts();
			ForEachBehaviour(b => Call(b, "Update", null));
			RunStarts(); // as Unity: an object created during Update gets Start before LateUpdate and end-of-frame coroutines
			ForEachBehaviour(b => b.EngineUpdate(), true);
			RunInvokes();
			RunCoroutines(false);
			ForEachBehaviour(b => Call(b, "LateUpdate", null));
			ForEachBehaviour(b => { GUI.BeginOnGUI(); Call(b, "OnGUI", null); });
			RunCoroutines(true);
			RunDestroys();
			if (s_PendingLevel != null) DoLoadLevel();
			Input.EndFrame();
		}

		static void RunStarts()
		{
			foreach (var b in s_Behaviours.ToList())
				if (!b.m_Started && b.isActiveAndEnabled && b is MonoBehaviour) { b.m_Started = true; Call(b, "Start", null); }
		}
		static void ForEachBehaviour(Action<Behaviour> a, bool engine = false)
		{
			foreach (var b in s_Behaviours.ToList())
				if (b.isActiveAndEnabled && (engine ? !(b is MonoBehaviour) || b.GetType().Assembly == typeof(Host).Assembly : b.m_Started))
					a(b);
		}

		// ---- world ----
		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static void Track(Behaviour b) { s_Behaviours.Add(b); }
		internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset).ToList(); }
		internal static List<GameObject> Hierarchy(GameObject root)
		{
			var list = new List<GameObject>();
			void Walk(Transform t) { list.Add(t.gameObject); foreach (var c in t.m_Children) Walk(c); }
			Walk(root.transform);
			return list;
		}

		internal static void Wake(Behaviour b)
		{
			if (b.m_Destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake", null); }
			if (b.m_Enabled && !b.m_OnEnabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) { b.m_OnEnabled = true; b.OnEngineEnable(); Call(b, "OnEnable", null); }
		}
		static void Sleep(Behaviour b)
		{
			if (!b.m_OnEnabled) return;
			b.m_OnEnabled = false;
			Call(b, "OnDisable", null);
			b.OnEngineDisable();
		}
		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now) return;
			foreach (var g in Hierarchy(go))
				foreach (var c in g.m_Components.ToList())
				{
					if (!(c is Behaviour b)) continue;
					if (now) Wake(b);
					else { Sleep(b); StopCoroutines(b as MonoBehaviour, co => true); }
				}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_Enabled) Wake(b); else Sleep(b);
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) break;
			}
			return s_Methods[(type, name)] = m;
		}
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool found = false;
			foreach (var c in go.m_Components.ToList())
				if (c is MonoBehaviour b && !b.m_Destroyed && FindMethod(b.GetType(), name) != null)
				{
					found = true;
					Call(b, name, arg);
				}
			return found;
		}
		/// <summary>Calls a message by name; an IEnumerator result is started as a coroutine unless asked for.</summary>
		internal static object Call(Behaviour b, string name, object arg, bool returnResult = false)
		{
			if (!(b is MonoBehaviour)) return null;
			var m = FindMethod(b.GetType(), name);
			if (m == null) return null;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			catch (ArgumentException e) { Debug.LogException(e); return null; }
			if (!returnResult && result is IEnumerator r) StartCoroutine((MonoBehaviour)b, r);
			return result;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = owner };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			if (owner == null) return;
			foreach (var co in s_Coroutines.Where(c => c.m_Owner == owner && which(c)).ToList()) { co.m_Done = true; s_Coroutines.Remove(co); }
		}
		static void Advance(Coroutine co)
		{
			co.m_Frame = Time.frameCount;
			while (!co.m_Done)
			{
				var top = co.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (co.m_Done) return;
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
				if (cur is Coroutine other && other.m_Done) continue;
				co.m_Wait = cur;
				if (cur is WaitForSeconds w) co.m_ResumeAt = Time.time + w.m_Seconds;
				return;
			}
		}
		static void Finish(Coroutine co) { co.m_Done = true; s_Coroutines.Remove(co); }
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in s_Coroutines.ToList())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { Finish(co); continue; }
				var w = co.m_Wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame || co.m_Frame >= Time.frameCount) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.m_ResumeAt - 1e-5f;
				else if (w is Coroutine other) ready = other.m_Done;
				else if (w is CustomYieldInstruction cy) ready = !cy.keepWaiting;
				else ready = true;
				if (ready) { co.m_Wait = null; Advance(co); }
			}
		}

		// ---- invoke ----
		internal class InvokeEntry { internal MonoBehaviour m_Owner; internal string m_Method; internal float m_At, m_Rate; }
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			s_Invokes.Add(new InvokeEntry { m_Owner = owner, m_Method = method, m_At = Time.time + time, m_Rate = rate });
		}
		static void RunInvokes()
		{
			foreach (var i in s_Invokes.ToList())
			{
				if (i.m_Owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (Time.time < i.m_At - 1e-5f || !s_Invokes.Contains(i)) continue;
				if (i.m_Rate > 0f) i.m_At += i.m_Rate; else s_Invokes.Remove(i);
				if (i.m_Owner.gameObject.activeInHierarchy) Call(i.m_Owner, i.m_Method, null);
			}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t) { s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		static void RunDestroys()
		{
			foreach (var p in s_PendingDestroy.ToList())
				if (Time.time >= p.Value - 1e-5f) { s_PendingDestroy.Remove(p); if (p.Key) DestroyNow(p.Key); }
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				var all = Hierarchy(go);
				foreach (var g in all)
					foreach (var c in g.m_Components.ToList())
						if (c is Behaviour b) { Sleep(b); if (b.m_Awoken) Call(b, "OnDestroy", null); }
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				foreach (var g in all)
				{
					g.m_Destroyed = true;
					foreach (var c in g.m_Components) { c.m_Destroyed = true; if (c is Behaviour b) s_Behaviours.Remove(b); }
					s_Objects.Remove(g);
				}
			}
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component.");
			else if (obj is Component c)
			{
				if (c is Behaviour b) { Sleep(b); if (b.m_Awoken) Call(b, "OnDestroy", null); s_Behaviours.Remove(b); }
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		// ---- scenes ----
		static void DoLoadLevel()
		{
			var level = s_PendingLevel;
			s_PendingLevel = null;
			// A name not in BuildOrder still loads here with index -1, and an out-of-range index
			// gets the name "Level" plus the number; Unity logs an error and loads nothing for a
			// scene missing from the build settings.
			string name = level as string ?? (level is int i && i >= 0 && i < BuildOrder.Count ? BuildOrder[i] : "Level" + level);
			int index = level is int n ? n : BuildOrder.IndexOf(name);
			foreach (var go in SceneObjects().Where(g => g.transform.parent == null && !g.m_KeepOnLoad)) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Application.LoadedLevels.Add(name);
			Time.timeSinceLevelLoad = 0f;
			if (SceneBuilders.TryGetValue(name, out var build)) build();
			UnityEngine.SceneManagement.SceneManager.RaiseLoaded();
			foreach (var go in SceneObjects().Where(g => g.activeInHierarchy).ToList()) Send(go, "OnLevelWasLoaded", index);
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
		{
			if (original is Component comp)
			{
				var go = (GameObject)Clone(comp.gameObject, pos, rot, parent);
				int idx = comp.gameObject.m_Components.IndexOf(comp);
				return go.m_Components[idx];
			}
			if (!(original is GameObject src))
			{
				var copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var made = new List<GameObject>();
			GameObject Copy(GameObject s, Transform p)
			{
				var d = new GameObject(s.name) { tag = s.tag, layer = s.layer };
				d.m_Building = true; d.m_ActiveSelf = s.m_ActiveSelf;
				made.Add(d);
				map[s] = d; map[s.transform] = d.transform;
				var st = s.transform; var dt = d.transform;
				dt.m_LocalPosition = st.m_LocalPosition; dt.m_LocalRotation = st.m_LocalRotation; dt.m_LocalScale = st.m_LocalScale;
				if (p != null) { dt.m_Parent = p; p.m_Children.Add(dt); }
				foreach (var c in s.m_Components)
				{
					if (c is Transform) continue;
					var nc = d.AddComponentInternal(c.GetType());
					if (nc is Behaviour b) Track(b);
					map[c] = nc;
				}
				foreach (var ch in st.m_Children) Copy(ch.gameObject, dt);
				return d;
			}
			var root = Copy(src, null);
			foreach (var kv in map.ToList())
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			root.name = src.name + "(Clone)";
			if (parent != null) root.transform.SetParent(parent, pos.HasValue);
			if (pos.HasValue) root.transform.position = pos.Value;
			if (rot.HasValue) root.transform.rotation = rot.Value;
			foreach (var g in made) { g.m_Building = false; foreach (var c in g.m_Components) c.OnAdded(); }
			foreach (var g in made)
				foreach (var c in g.m_Components.ToList())
					if (c is Behaviour b && g.activeInHierarchy) Wake(b);
			return root;
		}
		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			if (s is Behaviour sb) ((Behaviour)d).m_Enabled = sb.m_Enabled;
			for (var t = s.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Host).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !((f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false))) continue;
					if (f.IsInitOnly) continue;
					f.SetValue(d, Remap(f.GetValue(s), map));
				}
			}
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
			// Arrays of primitives skip this branch and come back as the same array, so the clone
			// shares it with the original; Unity's Instantiate gives the clone its own copy.
			if (v is Array a && !a.GetType().GetElementType().IsPrimitive)
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) nl.Add(Remap(e, map));
				return nl;
			}
			// a [Serializable] class of the game's is copied by value, as Unity serializes it
			var t = v?.GetType();
			if (t != null && t.IsClass && t.IsSerializable && !(v is Delegate) && t.Assembly != typeof(object).Assembly)
			{
				var copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(copy, Remap(f.GetValue(copy), map));
				return copy;
			}
			// Any other reference, such as a Dictionary or a class not marked [Serializable], is
			// shared with the original; Unity does not serialize these, so its clone keeps what
			// the field initializer set.
			return v;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal bool m_Done;
		internal float m_ResumeAt;
		internal int m_Frame;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
