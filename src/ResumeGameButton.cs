/*
 * Resumes the paused game through PauseManager when clicked.
 */
using UnityEngine;

public class ResumeGameButton : MonoBehaviour 
{

	void OnMouseUp()
	{

		PauseManager.Instance.resumeGame ();

	}

}
