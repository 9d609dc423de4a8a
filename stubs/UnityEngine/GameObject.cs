// Stand-in for Unity's engine (not Unity's code): GameObject, the holder of components: name, tag, layer,
// activation, AddComponent (with the engine's life cycle), GetComponent, SendMessage, Find.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[System.NonSerialized] internal List<Component> components = new List<Component>();
		[System.NonSerialized] internal bool activeSelfField = true;
		[System.NonSerialized] internal bool keepOnLoad;
		[System.NonSerialized] internal bool isPrefabRoot;
		[System.NonSerialized] Transform transformField;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transformField = (Transform)AddComponentRaw(typeof(Transform));
			Host.objects.Add(this);
		}

		public Transform transform { get { return transformField; } }

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return activeSelfField && (transformField.parent == null || transformField.parent.gameObject.activeInHierarchy); }
		}
		// Part of a prefab (kept out of the scene).
		internal bool inPrefab
		{
			get { return isPrefabRoot || (transformField.parent != null && transformField.parent.gameObject.inPrefab); }
		}
		// An active scene object: gets messages, is found and hit.
		internal bool isLive { get { return !destroyed && activeInHierarchy && !inPrefab; } }

		/// <summary>
		/// In this stub, switching an object on only wakes components that are not yet awake, and
		/// switching it off stops coroutines; unlike Unity, it sends no OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelfField = value;
			bool now = activeInHierarchy;
			if (!was && now) Host.AwakeHierarchy(this);
			if (was && !now) Host.StopCoroutinesIn(this);
		}

		internal Component AddComponentRaw(System.Type type)
		{
			Component c = (Component)System.Activator.CreateInstance(type, true);
			c.gameObjectField = this;
			components.Add(c);
			Host.components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(System.Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = AddComponentRaw(type);
			foreach (System.Reflection.FieldInfo f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				if (f.FieldType == typeof(string) && !f.IsInitOnly && f.GetValue(c) == null) f.SetValue(c, "");
			Host.ComponentAdded(c);
			return c;
		}

		static Dictionary<string, System.Type> typesByName = new Dictionary<string, System.Type>();

		// Looks the type up by name in the loaded assemblies.
		public Component AddComponent(string className)
		{
			System.Type type = null;
			if (!string.IsNullOrEmpty(className) && !typesByName.TryGetValue(className, out type))
			{
				foreach (System.Reflection.Assembly a in System.AppDomain.CurrentDomain.GetAssemblies())
				{
					System.Type[] types;
					try { types = a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
					foreach (System.Type t in types)
						if (t != null && (t.Name == className || t.FullName == className) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
							type = t;
					if (type != null) break;
				}
				if (type != null) typesByName[className] = type;
			}
			if (type == null)
			{
				Debug.LogError("AddComponent asking for invalid class name '" + className + "'");
				return null;
			}
			return AddComponent(type);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(System.Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public void SendMessage(string methodName)
		{
			if (!isLive || !Host.SendToObject(this, methodName, null, false))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
				if (go.isLive && go.name == name) return go;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}
}
