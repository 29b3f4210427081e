// Stand-in for the Unity engine's player loop (not the real engine): it keeps the scene's objects,
// sends the MonoBehaviour messages by name, runs frames, Invoke, coroutines, delayed Destroy and
// scene loads through a scene table that the host program supplies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds of unscaled time in one frame.</summary>
		public const float FrameSeconds = 1f / 30f;

		/// <summary>Builds the named scene; false when the table has no such scene.</summary>
		public static Func<string, bool> SceneBuilder;
		public static TextWriter Log = Console.Out;
		/// <summary>Exceptions thrown by the game's messages, logged and kept as Unity's console does.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static string CurrentScene { get; private set; }
		public static int FrameCount { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Action> frameHooks = new List<Action>();
		internal static readonly List<Action> resetHooks = new List<Action>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static string pendingScene;
		static int suspended;
		internal static float time, unscaledTime, timeScale = 1f;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		internal static readonly HashSet<int> buttonsDown = new HashSet<int>();
		static readonly HashSet<int> buttonsNext = new HashSet<int>();

		class Invocation { public MonoBehaviour owner; public string method; public float due; }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float until; public int frame; public Coroutine handle; }

		public static IEnumerable<GameObject> AllObjects { get { return objects.ToArray(); } }

		/// <summary>Removes every object and all pending work, and starts time over.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); loads.Clear();
			pendingScene = null; CurrentScene = null; suspended = 0; FrameCount = 0;
			time = unscaledTime = 0; timeScale = 1f;
			keysDown.Clear(); keysNext.Clear(); buttonsDown.Clear(); buttonsNext.Clear();
			Errors.Clear();
			foreach (Action reset in resetHooks.ToArray()) reset();
		}

		/// <summary>Builds a scene now, after removing every object that DontDestroyOnLoad does not keep.</summary>
		public static bool LoadScene(string name)
		{
			if (SceneBuilder == null) { Error("Scene '" + name + "' couldn't be loaded: no scene table"); return false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			suspended++;
			bool built;
			try { built = SceneBuilder(name); }
			finally { suspended--; }
			if (!built) { Error("Scene '" + name + "' couldn't be loaded because it is not in the scene table"); return false; }
			CurrentScene = name;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Refresh(go);
			return true;
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		internal static AsyncOperation RequestSceneAsync(string name)
		{
			var op = new AsyncOperation { sceneName = name };
			loads.Add(op);
			return op;
		}

		/// <summary>Takes a prefab out of the scene: it is never woken, updated or found, only copied.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			foreach (GameObject g in Subtree(go)) objects.Remove(g);
			go.transform.parent = null;
			return go;
		}

		public static void PressKey(KeyCode key) { keysNext.Add(key); }
		public static void PressMouse(int button) { buttonsNext.Add(button); }

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>
		/// Each call is one frame of fixed length FrameSeconds rather than Unity's measured real
		/// frame time. Keys and buttons given to PressKey and PressMouse count as down only during
		/// the next Step.
		/// </summary>
		public static void Step()
		{
			FrameCount++;
			unscaledTime += FrameSeconds;
			time += FrameSeconds * timeScale;
			keysDown.Clear(); keysDown.UnionWith(keysNext); keysNext.Clear();
			buttonsDown.Clear(); buttonsDown.UnionWith(buttonsNext); buttonsNext.Clear();

			foreach (MonoBehaviour mb in LiveBehaviours())
				if (!mb.started && mb.live) { mb.started = true; Call(mb, "Start", null); }
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.started && mb.live) Call(mb, "Update", null);
			RunInvokes();
			RunRoutines();
			foreach (Action hook in frameHooks.ToArray()) hook();
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.started && mb.live) Call(mb, "LateUpdate", null);
			Flush();
			// Unlike Unity, progress here follows no real loading and there is no
			// allowSceneActivation. It grows by 0.3 each frame, capped at 0.9, and the scene is
			// built only on a later frame that finds it at 0.9 or more, after which progress
			// becomes 1 and isDone true.
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
				loads.Remove(op);
				if (LoadScene(op.sceneName)) { op.progress = 1f; op.isDone = true; }
			}
			if (pendingScene != null) { string name = pendingScene; pendingScene = null; LoadScene(name); }
		}

		/// <summary>Carries out the Destroy calls that are due.</summary>
		public static void Flush()
		{
			foreach (var pair in destroys.ToArray())
			{
				if (pair.Value > time) continue;
				destroys.Remove(pair);
				DestroyNow(pair.Key);
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.live) list.Add(mb);
			return list;
		}

		// ---------------------------------------------------------------- objects

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		/// <summary>Sends Awake, OnEnable and OnDisable as a change of active state calls for them.</summary>
		internal static void Refresh(GameObject root)
		{
			if (suspended > 0 || !objects.Contains(root)) return;
			foreach (GameObject go in Subtree(root).ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					bool active = go.activeInHierarchy && !go.destroyed;
					if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
					bool shouldLive = active && mb.enabled && mb.awoken;
					if (shouldLive && !mb.live) { mb.live = true; Call(mb, "OnEnable", null); }
					else if (!shouldLive && mb.live) { mb.live = false; Call(mb, "OnDisable", null); }
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (!obj) return;
			destroys.Add(new KeyValuePair<Object, float>(obj, time + Math.Max(0f, delay)));
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				GameObject[] tree = Subtree(go).ToArray();
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable", null); }
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable", null); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			invokes.RemoveAll(i => !i.owner);
			routines.RemoveAll(r => !r.owner);
		}

		/// <summary>Deep copy of a hierarchy; references inside it point at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy;
			suspended++;
			try
			{
				copy = CopyTree(source, null, map, pairs);
				foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
			}
			finally { suspended--; }
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Refresh(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			dst.tag = src.tag;
			dst.activeSelfField = src.activeSelfField;
			map[src] = dst;
			map[src.transform] = dst.transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, dst.transform));
			if (parent != null) dst.transform.SetParent(parent, false);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var d = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(d);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		/// <summary>
		/// Copies every instance field, private ones included, and keeps non-Serializable objects
		/// as shared references, skipping only NonSerialized and delegate fields. Unity's
		/// Instantiate copies only what its serializer handles (public or SerializeField fields of
		/// serializable types), so a Unity clone's other fields keep their initial values instead
		/// of the original's.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case string _: return value;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
					return arr;
				case IDictionary d:
					var dict = (IDictionary)Activator.CreateInstance(value.GetType());
					foreach (DictionaryEntry e in d) dict[e.Key] = CopyValue(e.Value, map);
					return dict;
				case IList l:
					var list = (IList)Activator.CreateInstance(value.GetType());
					foreach (object e in l) list.Add(CopyValue(e, map));
					return list;
			}
			Type type = value.GetType();
			if (type.IsClass && type.IsSerializable)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		// ---------------------------------------------------------------- messages

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
			return methods[key] = found;
		}

		/// <summary>Calls a method by name as a Unity message does; a thrown exception is logged, not raised.</summary>
		public static bool Call(Component target, string name, object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args == null ? 0 : args.Length);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator e && target is MonoBehaviour mb) StartRoutine(mb, e);
			}
			catch (TargetInvocationException ex) { Error(ex.InnerException.GetType().Name + ": " + ex.InnerException.Message + " in " + target.GetType().Name + "." + name + "\n" + ex.InnerException.StackTrace); }
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool requireReceiver)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) received |= Call(c, name, arg == null ? null : new[] { arg });
			if (!received && requireReceiver) Error("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Sends a message to every live behaviour of the scene.</summary>
		internal static void Broadcast(string name, params object[] args)
		{
			foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, name, args.Length == 0 ? null : args);
		}

		/// <summary>Delivers OnTriggerEnter(collider) to the behaviours on one object.</summary>
		public static void Contact(GameObject obj, Collider other)
		{
			// Only live behaviours get the call here, whereas Unity also sends trigger messages to
			// disabled MonoBehaviours.
			foreach (Component c in obj.components.ToArray())
				if (c is MonoBehaviour mb && mb.live) Call(mb, "OnTriggerEnter", new object[] { other });
		}

		internal static void Info(string text) { Log.WriteLine(text); }
		internal static void Error(string text) { Errors.Add(text); Log.WriteLine("ERROR: " + text); }

		// ---------------------------------------------------------------- Invoke and coroutines

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = time + delay });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToArray())
			{
				if (!invokes.Remove(inv) || !inv.owner) continue;
				if (!Call(inv.owner, inv.method, null)) Error("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
		{
			var r = new Routine { owner = owner, frame = FrameCount, handle = new Coroutine() };
			r.stack.Push(e);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner);
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); r.handle.done = true; continue; }
				if (r.frame == FrameCount) continue;
				bool ready;
				switch (r.wait)
				{
					case WaitForSeconds _: ready = time >= r.until; break;
					case AsyncOperation op: ready = op.isDone; break;
					case Coroutine co: ready = co.done; break;
					default: ready = true; break;
				}
				if (ready) Advance(r);
			}
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				bool more;
				try { more = r.stack.Peek().MoveNext(); }
				catch (Exception ex) { Error(ex.GetType().Name + ": " + ex.Message + " in coroutine of " + r.owner.GetType().Name); more = false; r.stack.Clear(); break; }
				if (!more) { r.stack.Pop(); continue; }
				object current = r.stack.Peek().Current;
				if (current is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.wait = current;
				if (current is WaitForSeconds w) r.until = time + w.seconds;
				r.frame = FrameCount;
				return;
			}
			routines.Remove(r);
			r.handle.done = true;
		}
	}
}
