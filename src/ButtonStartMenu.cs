/*
 * Loads the "startmenu" scene when clicked.
 */
using UnityEngine;

public class ButtonStartMenu : MonoBehaviour {

		void OnMouseDown() {
		
		Application.LoadLevel("startmenu");
	}
}
