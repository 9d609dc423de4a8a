/*
 * Reads the movement axes each frame while an Animator is present.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Responsive : MonoBehaviour {
	
	protected Animator animator;
	
	void Start () {
		animator = GetComponent<Animator>(); //loaded when the script is first initialized
	}
	
	
	void Update () {
		if(animator)
		{
			float h = Input.GetAxis("Horizontal");
			float v = Input.GetAxis("Vertical");
			// Squared input length times six, so full right input (h=1, v=0) gives 6.
			float speed = (h*h+v*v)*6;
			float direction = Mathf.Atan2(h, v) * Mathf.Rad2Deg; // -180 - 180
		}
	}
}
