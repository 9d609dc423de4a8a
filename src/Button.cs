/*
 * Tags itself "button" on Awake, and on mouse press or release sets the controller's
 * mouseDownForAction flag whenever a ThirdPersonController instance exists.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	void Awake() {
		tag = "button";
	}
	
	public virtual void OnMouseUp() {
		if (ThirdPersonController.Instance != null) {
			ThirdPersonController.Instance.mouseDownForAction = true;
		}
	}
	
	public virtual void OnMouseDown() {
		if (ThirdPersonController.Instance != null) {
			ThirdPersonController.Instance.mouseDownForAction = true;
		}
	}
}
