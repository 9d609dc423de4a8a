// Stand-in for Unity's engine (not Unity's code): Transform. Positions are inherited from the parent
// (children move with it); rotation and scale are each object's own.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[System.NonSerialized] Transform parentField;
		[System.NonSerialized] internal List<Transform> children = new List<Transform>();
		[System.NonSerialized] Vector3 local;
		[System.NonSerialized] Quaternion rotationField = Quaternion.identity;
		[System.NonSerialized] Vector3 scale = Vector3.one;

		public Vector3 position
		{
			// The local offset is added as it is, not turned by the parent's rotation or scaled by
			// its scale as in Unity.
			get { return parentField == null ? local : parentField.position + local; }
			set { local = parentField == null ? value : value - parentField.position; }
		}
		public Vector3 localPosition { get { return local; } set { local = value; } }

		// Setting it keeps the world position.
		public Transform parent
		{
			get { return parentField; }
			set
			{
				Vector3 p = position;
				SetParentRaw(value);
				position = p;
			}
		}

		internal void SetParentRaw(Transform p)
		{
			if (parentField != null) parentField.children.Remove(this);
			parentField = p;
			if (p != null) p.children.Add(this);
		}


		public Quaternion rotation { get { return rotationField; } set { rotationField = value; } }
		public Vector3 eulerAngles { get { return rotationField.eulerAngles; } set { rotationField = Quaternion.Euler(value); } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 forward { get { return rotationField * Vector3.forward; } }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotationField = Quaternion.LookRotation(d);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotationField * translation : translation;
		}
	}
}
