// Stand-in for Unity's engine (not Unity's code): Host, the stand-in's own face to the example and the tests.
// It plays the engine player's part: the scene, the build list, the frame loop, the life cycle and messages.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Object> destroyQueue = new List<Object>();
		static List<Component> pendingAwake = new List<Component>();
		static bool building;
		internal static List<KeyValuePair<string, System.Action>> scenes = new List<KeyValuePair<string, System.Action>>();
		internal static int pendingLevel = -1;

		// An empty scene and build list, the clock at 0, input cleared.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			components.Clear();
			destroyQueue.Clear();
			pendingAwake.Clear();
			building = false;
			scenes.Clear();
			pendingLevel = -1;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Time.Reset();
			Scheduler.Reset();
			Input.Reset();
			Physics.Reset();
		}

		// Appends a level to the build list.
		public static void AddScene(string name, System.Action build)
		{
			scenes.Add(new KeyValuePair<string, System.Action>(name, build));
		}

		// Loads build index 0 at once, as the player does when the game starts.
		public static void Start() { LoadLevelNow(0, false); }

		// A GameObject kept out of the scene, for Instantiate. It and the objects parented under it get no
		// messages, are not found and not hit.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefabRoot = true;
			return go;
		}

		// Runs frames of 0.02 s until that much real time has passed.
		public static void Step(float seconds)
		{
			int frames = (int)System.Math.Ceiling(seconds / Time.frameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		// The pointer and left button for the frames that follow.
		public static void Pointer(float x, float y, bool pressed) { Input.SetPointer(x, y, pressed); }

		public static void Key(KeyCode key, bool held) { Input.SetKey(key, held); }

		static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			foreach (Component c in components.ToArray())
				if (!c.started && Updates(c)) { c.started = true; Call(c, "Start", null, false, true); }
			if (Time.timeScale > 0f)
				foreach (Component c in components.ToArray())
					if (c.started && Updates(c)) Call(c, "FixedUpdate", null, false, true);
			Physics.UpdateTriggers();
			Camera.SendPointerEvents();
			foreach (Component c in components.ToArray())
				if (c.started && Updates(c)) Call(c, "Update", null, false, true);
			Scheduler.Run();
			ProcessDestroys();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevelNow(level, true);
			}
		}

		// Update, FixedUpdate and Start go to enabled Behaviours on active scene objects.
		static bool Updates(Component c)
		{
			Behaviour b = c as Behaviour;
			return b != null && b.enabled && !c.destroyed && c.awoken && c.gameObject.isLive;
		}

		static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (go != null)
			{
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				go.destroyed = true;
				go.transform.destroyed = true;
				go.transform.SetParentRaw(null);
				objects.Remove(go);
				components.Remove(go.transform);
			}
			else if (comp != null)
			{
				if (comp is Transform) return;
				if (comp.awoken && !comp.gameObject.inPrefab) Call(comp, "OnDestroy", null, false, true);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				components.Remove(comp);
			}
			else o.destroyed = true;
		}

		internal static void LoadLevelNow(int index, bool notify)
		{
			ProcessDestroys();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.inPrefab) DestroyNow(go);
			ProcessDestroys();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			building = true;
			try { scenes[index].Value(); }
			finally { building = false; }
			Component[] awake = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (Component c in awake) TryAwake(c);
			if (notify)
				foreach (GameObject go in objects.ToArray())
					if (go.isLive) SendToObject(go, "OnLevelWasLoaded", index, true);
		}

		internal static void ComponentAdded(Component c)
		{
			if (building) pendingAwake.Add(c);
			else TryAwake(c);
		}

		// Awake of every component in the object and its children that is now active and not yet awake.
		internal static void AwakeHierarchy(GameObject go)
		{
			List<Component> list = new List<Component>();
			Collect(go, list);
			foreach (Component c in list)
			{
				if (building) pendingAwake.Add(c);
				else TryAwake(c);
			}
		}

		static void Collect(GameObject go, List<Component> list)
		{
			list.AddRange(go.components);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
		}

		static void TryAwake(Component c)
		{
			if (c.awoken || c.destroyed || !c.gameObject.isLive) return;
			c.awoken = true;
			Call(c, "Awake", null, false, true);
		}

		// Deactivating an object stops the coroutines of its (and its children's) behaviours.
		internal static void StopCoroutinesIn(GameObject go)
		{
			List<Component> list = new List<Component>();
			Collect(go, list);
			Scheduler.StopCoroutinesIn(new HashSet<Component>(list));
		}

		// Sends a message to every component of the object that has such a method; true when one had.
		internal static bool SendToObject(GameObject go, string method, object arg, bool hasArg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !HasMethod(c, method)) continue;
				received = true;
				Call(c, method, arg, hasArg, true);
			}
			return received;
		}

		static Dictionary<System.Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<System.Type, Dictionary<string, MethodInfo[]>>();

		// The methods of that name declared by the most derived class that declares one (public or private).
		static MethodInfo[] Methods(System.Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			found = new MethodInfo[0];
			for (System.Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				MethodInfo[] ms = System.Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
				if (ms.Length > 0) { found = ms; break; }
			}
			byName[name] = found;
			return found;
		}

		internal static bool HasMethod(Component c, string name) { return Methods(c.GetType(), name).Length > 0; }

		// Calls the method; an exception is logged (as Unity does) and the caller goes on.
		// A method that returns IEnumerator runs as a coroutine when startCoroutine is set.
		internal static object Call(Component c, string name, object arg, bool hasArg, bool startCoroutine)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo chosen = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { chosen = m; break; }
				if (ps.Length == 0 && (chosen == null || !hasArg)) chosen = m;
			}
			if (chosen == null) chosen = ms[0];
			object[] args = new object[0];
			if (chosen.GetParameters().Length == 1)
			{
				System.Type pt = chosen.GetParameters()[0].ParameterType;
				bool fits = hasArg && (arg == null ? !pt.IsValueType : pt.IsInstanceOfType(arg));
				args = new object[] { fits ? arg : (pt.IsValueType ? System.Activator.CreateInstance(pt) : null) };
			}
			object result;
			try { result = chosen.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			if (startCoroutine && result is IEnumerator && c is MonoBehaviour)
				Scheduler.StartCoroutine((MonoBehaviour)c, (IEnumerator)result, name);
			return result;
		}
	}
}
