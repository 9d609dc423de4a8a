// Stand-in for Unity's engine (not Unity's code): Time (game time, frames of 0.02 s), WaitForSeconds,
// Coroutine, and the scheduler of invokes and coroutines (run once a frame, after Update, in game time).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal const float frameTime = 0.02f;
		internal static double clock;
		static float scale = 1f;

		public static float deltaTime { get; internal set; }
		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}
		internal static int frameCount { get; set; }

		internal static void Reset()
		{
			clock = 0;
			scale = 1f;
			deltaTime = 0f;
			frameCount = 0;
		}

		internal static void Advance()
		{
			frameCount++;
			// A frame always lasts frameTime of game time, scaled by timeScale, whereas Unity's
			// deltaTime follows the real length of each frame.
			deltaTime = frameTime * scale;
			clock += deltaTime;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int readyFrame;
		internal double wakeAt;
		internal Coroutine waitFor;
	}

	internal static class Scheduler
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeat;
		}

		static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> routines = new List<Coroutine>();

		internal static void Reset()
		{
			invokes.Clear();
			routines.Clear();
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.clock + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, methodName = methodName };
			co.stack.Push(routine);
			Advance(co);
			if (!co.done) routines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in routines)
				if (ReferenceEquals(co.owner, owner) && (methodName == null || co.methodName == methodName)) co.done = true;
			routines.RemoveAll(co => co.done);
		}

		internal static void StopCoroutinesIn(HashSet<Component> owners)
		{
			foreach (Coroutine co in routines)
				if (owners.Contains(co.owner)) co.done = true;
			routines.RemoveAll(co => co.done);
		}

		// Runs the coroutine to its next yield.
		static void Advance(Coroutine co)
		{
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e)
				{
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = top.Current;
				co.readyFrame = Time.frameCount + 1;
				co.wakeAt = 0;
				co.waitFor = null;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) co.wakeAt = Time.clock + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) co.waitFor = (Coroutine)y;
				return;
			}
		}

		// A coroutine that waited for one that has just ended goes on in the same frame.
		static void ResumeWaiters(Coroutine ended)
		{
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && co.waitFor == ended)
				{
					Advance(co);
					if (co.done) ResumeWaiters(co);
				}
		}

		// Due invokes and coroutines; those of destroyed components never run.
		internal static void Run()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.owner == null) { invokes.Remove(inv); continue; }
				if (inv.due > Time.clock + 1e-6) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat;
				else if (inv.repeat == 0f) inv.due = Time.clock + 1e-5;
				else invokes.Remove(inv);
				if (!Host.HasMethod(inv.owner, inv.method))
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else
					Host.Call(inv.owner, inv.method, null, false, true);
			}
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done) continue;
				if (co.owner == null) { co.done = true; continue; }
				if (co.readyFrame > Time.frameCount || co.wakeAt > Time.clock + 1e-6) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				Advance(co);
				if (co.done) ResumeWaiters(co);
			}
			routines.RemoveAll(co => co.done);
		}
	}
}
