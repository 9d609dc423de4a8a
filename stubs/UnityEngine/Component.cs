// Stand-in for Unity's engine (not Unity's code): Component, Behaviour and MonoBehaviour
// (invokes and coroutines are kept by the scheduler in Time.cs).
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		[System.NonSerialized] internal GameObject gameObjectField;
		[System.NonSerialized] internal bool awoken, started;

		public GameObject gameObject { get { return gameObjectField; } }
		public Transform transform { get { return gameObjectField.transform; } }
		public override string name { get { return gameObjectField.name; } }
		public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }

		public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		/// <summary>
		/// In this stub, setting enabled only stores the flag; Unity also sends OnEnable or
		/// OnDisable.
		/// </summary>
		public bool enabled { get { return enabledField; } set { enabledField = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Host.Call(this, methodName, null, false, false) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Scheduler.StartCoroutine(this, routine, methodName);
		}
		public void StopAllCoroutines() { Scheduler.StopCoroutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}
}
