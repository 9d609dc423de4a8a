using UnityEngine;

/// <summary>
/// The Escape (back) key stops time and shows the pause menu; resumeGame undoes both.
/// </summary>
public class PauseManager : MonoBehaviour {

	public static PauseManager Instance;
	[HideInInspector]
	public bool isPaused;
	public GameObject pauseMenu;

	void Awake() {
		Instance = this;
	}

	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape) && !isPaused) {
			Debug.Log("game paused");
			Time.timeScale = 0;
			pauseMenu.SetActive(true);
			isPaused = true;
		}
	}

	public void resumeGame() {
		Debug.Log("game resumed");
		Time.timeScale = 1;
		pauseMenu.SetActive(false);
		isPaused = false;
	}
}
