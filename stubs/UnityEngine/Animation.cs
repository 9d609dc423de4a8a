// Stand-in for Unity's engine (not Unity's code): Animator and AnimatorStateInfo.
// The animator keeps its parameters; it plays no clips.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public int layerCount = 3;

		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name)
		{
			float value;
			return floats.TryGetValue(name, out value) ? value : 0f;
		}

		public void SetLayerWeight(int layerIndex, float weight) { }

		// No clips play, so every layer is in no state (hash 0) and never in a transition.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public bool IsInTransition(int layerIndex) { return false; }

		public static int StringToHash(string name)
		{
			int hash = 17;
			unchecked
			{
				foreach (char c in name) hash = hash * 31 + c;
			}
			return hash;
		}
	}
}
