// Stand-in for Unity's engine (not Unity's code): Camera. A stand-in camera looks straight down: the screen
// point (x, y) is the ray from (camera.x + x, camera.y, camera.z + y) downwards. Also the pointer's messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth;

		// The enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Component c in Host.components)
				{
					Camera cam = c as Camera;
					if (cam != null && cam.enabled && cam.gameObject.isLive && cam.gameObject.tag == "MainCamera") return cam;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Ray(new Vector3(p.x + position.x, p.y, p.z + position.y), Vector3.down);
		}

		static GameObject mouseDownObject;

		internal static void Reset() { mouseDownObject = null; }

		// The object under the pointer: through every enabled camera, highest depth first; the first camera
		// whose ray hits something wins.
		static GameObject UnderPointer()
		{
			List<Camera> cams = new List<Camera>();
			foreach (Component c in Host.components)
			{
				Camera cam = c as Camera;
				if (cam != null && cam.enabled && cam.gameObject.isLive) cams.Add(cam);
			}
			cams.Sort((a, b) => b.depth.CompareTo(a.depth));
			foreach (Camera cam in cams)
			{
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) return hit.collider.gameObject;
			}
			return null;
		}

		// OnMouseDown when the button goes down, OnMouseUp (to the object that got OnMouseDown) when it goes up,
		// then OnMouseOver each frame to the object under the pointer.
		internal static void SendPointerEvents()
		{
			GameObject under = UnderPointer();
			if (Input.GetMouseButtonDown(0))
			{
				mouseDownObject = under;
				if (under != null) Host.SendToObject(under, "OnMouseDown", null, false);
			}
			else if (Input.GetMouseButtonUp(0))
			{
				GameObject down = mouseDownObject;
				mouseDownObject = null;
				if (down != null && down.isLive) Host.SendToObject(down, "OnMouseUp", null, false);
			}
			if (under != null && under.isLive) Host.SendToObject(under, "OnMouseOver", null, false);
		}
	}
}
