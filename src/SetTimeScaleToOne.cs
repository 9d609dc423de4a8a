/*
 * Resets Time.timeScale to normal speed when the object wakes.
 */
using UnityEngine;

public class SetTimeScaleToOne : MonoBehaviour {

	void Awake () {
		Time.timeScale = 1;
	}
	
	void Update () {
	
	}
}
