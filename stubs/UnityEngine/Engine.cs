// Stand-in for the Unity engine's player loop: the live objects of the loaded level and the kept ones,
// Awake/Start/Update/OnGUI, SendMessage, Invoke, triggers, Destroy at the end of the frame, levels
// registered by name and built in code by the start, and prefab templates that never run.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		struct Call { public MonoBehaviour Target; public string Method; public float Time; }

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly Dictionary<string, Action> s_Levels = new Dictionary<string, Action>();
		static readonly List<Object> s_Dead = new List<Object>();
		static readonly List<Call> s_Invokes = new List<Call>();
		static readonly List<Action> s_Posted = new List<Action>();
		static HashSet<(int, int)> s_Contacts = new HashSet<(int, int)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
		static string s_NextLevel;
		static int s_Building;

		/// <summary>The length of one frame in real seconds; game time runs it times Time.timeScale.</summary>
		public static float FrameLength = 1f / 30f;
		public static int ExceptionCount { get; private set; }
		public static bool QuitRequested;
		public static Action<string> Log = s => Console.Error.WriteLine(s);

		public static void RegisterLevel(string name, Action build) { s_Levels[name] = build; }

		/// <summary>Forgets every object, call and input: a new start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) Kill(go);
			s_Objects.Clear(); s_Dead.Clear(); s_Invokes.Clear(); s_Posted.Clear(); s_Contacts.Clear(); s_Levels.Clear();
			s_NextLevel = null; s_Building = 0; ExceptionCount = 0; QuitRequested = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0; Time.timeScale = 1;
			Application.loadedLevelName = null;
			AudioSource.Played.Clear();
			SetInput(false, false, false, Vector3.zero, null);
		}

		/// <summary>The start's input for the next frame.</summary>
		public static void SetInput(bool held, bool down, bool up, Vector3 position, string key)
		{
			Input.s_Held = held; Input.s_Down = down; Input.s_Up = up; Input.s_Position = position;
			Input.s_Keys.Clear();
			if (key != null) Input.s_Keys.Add(key);
		}

		/// <summary>Runs an action at the start of the next frame (answers of the outside services).</summary>
		public static void Post(Action action) { s_Posted.Add(action); }

		/// <summary>Builds a level at once (the boot level of the start).</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Kept) { Kill(go); s_Objects.Remove(go); }
			s_Invokes.RemoveAll(c => !c.Target);
			Application.loadedLevelName = name;
			Build(s_Levels[name]);
		}

		/// <summary>Runs code that builds objects the way a scene holds them: Awake comes when it is done.</summary>
		public static void Build(Action build) { Building(() => { build(); return null; }); }

		/// <summary>Builds with Awake held back; then wakes the root's tree, or every object where there is no root.</summary>
		static GameObject Building(Func<GameObject> build)
		{
			GameObject root;
			s_Building++;
			try { root = build(); }
			finally { s_Building--; }
			if (s_Building == 0)
				foreach (GameObject go in root != null ? new[] { root } : s_Objects.ToArray()) AwakeTree(go);
			return root;
		}

		/// <summary>Turns an object built in code into a prefab: a template that Find never returns and that never runs.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.m_IsPrefab = true;
			s_Objects.Remove(go);
			foreach (Transform child in go.transform.m_Children) MakePrefab(child.gameObject);
			return go;
		}

		public static bool IsKept(GameObject go) { return go.m_Kept; }

		public static IEnumerable<GameObject> Objects { get { return s_Objects.ToArray(); } }

		public static void Step()
		{
			// Time advances by a fixed FrameLength on each Step, so deltaTime is always
			// FrameLength times timeScale (1/30 s at scale 1) and realtimeSinceStartup is not
			// wall-clock time; Unity measures the real elapsed time.
			Time.deltaTime = FrameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameLength;
			Action[] posted = s_Posted.ToArray();
			s_Posted.Clear();
			foreach (Action a in posted) Guard(a, "posted call");
			for (int pass = 0; pass < 10 && StartPending(); pass++) { }
			// FixedUpdate runs exactly once per Step here, whatever the frame length, while Unity
			// runs it zero or more times per frame on a fixed timestep.
			Each("FixedUpdate");
			Triggers();
			Each("Update");
			RunInvokes();
			// OnGUI gets one call per frame, where Unity calls it once per GUI event, at least for
			// layout and repaint; this loop also calls no LateUpdate, OnEnable, OnDisable or
			// OnDestroy, which Unity does.
			Each("OnGUI");
			foreach (Object o in s_Dead.ToArray()) DestroyNow(o);
			s_Dead.Clear();
			if (s_NextLevel != null)
			{
				string level = s_NextLevel;
				s_NextLevel = null;
				LoadLevel(level);
			}
			PlayerPrefs.Flush();
			SetInput(Input.s_Held && !Input.s_Up, false, false, Input.s_Position, null);
		}

		internal static void RequestLevel(string name)
		{
			if (!s_Levels.ContainsKey(name)) { Log("Error: level '" + name + "' is not registered"); return; }
			s_NextLevel = name;
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.activeInHierarchy) yield return go;
		}

		internal static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Live())
				foreach (Component c in go.m_Components)
					if (c is Collider col && !c.m_Destroyed) list.Add(col);
			return list;
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb && s_Building == 0 && !c.gameObject.m_IsPrefab && c.gameObject.activeInHierarchy)
				Awake(mb);
		}

		internal static void Activated(GameObject go)
		{
			if (s_Building == 0 && !go.m_IsPrefab) AwakeTree(go);
		}

		internal static void Keep(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) SetKept(go);
		}

		static void SetKept(GameObject go)
		{
			go.m_Kept = true;
			foreach (Transform child in go.transform.m_Children) SetKept(child.gameObject);
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null) s_Dead.Add(obj);
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			s_Invokes.Add(new Call { Target = target, Method = method, Time = Time.time + delay });
		}

		/// <summary>SendMessage: every script of the active object that has the method gets the call; a
		/// value may go to a method without a parameter, but no call without one to a method that takes one.</summary>
		internal static bool Send(GameObject go, string method, object value, bool hasValue, bool requireReceiver)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.m_Destroyed || !go.activeInHierarchy) continue;
				MethodInfo m = Find(c.GetType(), method, hasValue ? 1 : 0) ?? (hasValue ? Find(c.GetType(), method, 0) : null);
				if (m == null && !hasValue && Find(c.GetType(), method, 1) != null)
					Log("Error: failed to call " + c.GetType().Name + "." + method + " with no parameter: it requires one");
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
				Guard(() => m.Invoke(mb, args), c.GetType().Name + "." + method);
			}
			if (!received && requireReceiver)
				Log("SendMessage " + method + " has no receiver! (" + go.name + ")");
			return received;
		}

		static MethodInfo Find(Type type, string name, int argc)
		{
			MethodInfo[] all;
			if (!s_Methods.TryGetValue((type, name), out all))
			{
				List<MethodInfo> found = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) found.Add(m);
				s_Methods[(type, name)] = all = found.ToArray();
			}
			foreach (MethodInfo m in all)
				if (m.GetParameters().Length == argc) return m;
			return null;
		}

		static void Guard(Action a, string what)
		{
			try { a(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				ExceptionCount++;
				Log("Exception in " + what + ": " + e);
			}
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.m_Awoken) return;
			mb.m_Awoken = true;
			CallOwn(mb, "Awake");
		}

		static void AwakeTree(GameObject go)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb) Awake(mb);
			foreach (Transform child in go.transform.m_Children.ToArray()) AwakeTree(child.gameObject);
		}

		static void CallOwn(MonoBehaviour mb, string method)
		{
			MethodInfo m = Find(mb.GetType(), method, 0);
			if (m != null) Guard(() => m.Invoke(mb, null), mb.GetType().Name + "." + method);
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_Destroyed && mb.gameObject.activeInHierarchy && !mb.gameObject.m_Destroyed; }

		static bool StartPending()
		{
			bool any = false;
			foreach (GameObject go in Live())
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Started && Runs(mb))
					{
						mb.m_Started = true;
						any = true;
						CallOwn(mb, "Start");
					}
			return any;
		}

		static void Each(string method)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				foreach (Component c in go.m_Components)
					if (c is MonoBehaviour mb && mb.m_Started) list.Add(mb);
			foreach (MonoBehaviour mb in list)
				if (Runs(mb)) CallOwn(mb, method);
		}

		static void RunInvokes()
		{
			foreach (Call call in s_Invokes.ToArray())
			{
				if (!call.Target) { s_Invokes.Remove(call); continue; }
				if (Time.time < call.Time) continue;
				s_Invokes.Remove(call);
				CallOwn(call.Target, call.Method);
			}
		}

		static void Triggers()
		{
			List<Collider> cols = LiveColliders();
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// Only OnTriggerEnter is sent, once when a pair starts to overlap; Unity also
					// sends OnTriggerStay and OnTriggerExit and needs a Rigidbody on one side,
					// which this check does not.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					(int, int) key = a.m_ID < b.m_ID ? (a.m_ID, b.m_ID) : (b.m_ID, a.m_ID);
					now.Add(key);
					if (s_Contacts.Contains(key)) continue;
					Send(a.gameObject, "OnTriggerEnter", b, true, false);
					Send(b.gameObject, "OnTriggerEnter", a, true, false);
				}
			s_Contacts = now;
		}

		/// <summary>
		/// A Transform passed to Destroy is dropped without any message; Unity refuses it with an
		/// error.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				Kill(go);
				if (go.transform.parent != null) go.transform.parent = null;
			}
			else if (o is Component c && !(c is Transform))
			{
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
			}
		}

		static void Kill(GameObject go)
		{
			go.m_Destroyed = true;
			s_Objects.Remove(go);
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			foreach (Transform child in go.transform.m_Children.ToArray()) Kill(child.gameObject);
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Building(() =>
			{
				GameObject c = CloneTree(src, null, map);
				c.name = src.name + "(Clone)";
				foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
					if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
				c.transform.position = position;
				c.transform.rotation = rotation;
				return c;
			});
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.rotation = src.transform.rotation;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.m_Children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			bool stub = src.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// For game scripts only public fields are copied, so a private field marked
					// SerializeField keeps its initial value in the clone, whereas Unity copies
					// it.
					if (f.IsInitOnly || (!stub && !f.IsPublic) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(src);
					if (!stub && v != null && !Serialized(v.GetType())) continue;
					f.SetValue(dst, MapValue(v, map));
				}
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return true;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
			return t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object MapValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object && map.TryGetValue(v, out mapped)) return mapped;
			if (v is Array arr)
			{
				Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(MapValue(arr.GetValue(i), map), i);
				return copy;
			}
			if (v is System.Collections.IList list && v.GetType().IsGenericType)
			{
				System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(MapValue(e, map));
				return copy;
			}
			// An instance of a Serializable class comes back as the same reference, so the
			// original and the clone share it; Unity gives the clone its own copy.
			return v;
		}
	}
}
