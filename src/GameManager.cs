/*
 * Keeps the level's singleton, finds the player character on first request and caches it, shows
 * the death menu, and restarts by reloading the current level through SceneChanger.
 */
using UnityEngine;

/// <summary>
/// Level-wide settings, the player character, and the death menu with its restart.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Instance;
	public bool elementsAreVisibleAtStart = true;
	public GameObject deathMenu;

	private Player playerChar;

	void Awake() {
		Instance = this;
	}

	public Player PlayerChar {
		get {
			// Searches the scene only while nothing is cached, so later calls reuse the first
			// Player found.
			if(playerChar == null) {
				playerChar = FindObjectOfType(typeof(Player)) as Player;
			}
			return playerChar;
		}
	}

	public void showDeathMenu() {
		Debug.Log("showing death menu");
		deathMenu.SetActive(true);
	}

	public void restartAfterDeath() {
		Debug.Log("restarting level " + Application.loadedLevelName);
		SceneChanger.Instance.changeScene(Application.loadedLevelName);
	}
}
