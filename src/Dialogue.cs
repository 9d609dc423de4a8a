using UnityEngine;

/// <summary>
/// Shows a spoken line above its speaker for a time that grows with its length. A watcher is told
/// once its line has been shown and hidden.
/// </summary>
public class Dialogue : MonoBehaviour {

	public static Dialogue Instance;
	public GameObject dialogueBox;
	public float secondsPerCharacter = 0.1f;
	public float minimumSeconds = 2f;

	private float heightAboveSpeaker = 2f;
	private string shownText;
	private AuthorityVillager watcher;
	private string watchedText;

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// A newer line replaces the shown one and restarts the timer.
	/// </summary>
	public void showDialogueText(string text, GameObject speaker, bool spokenByPlayer, bool flagB) {
		Debug.Log(speaker.name + ": " + text);
		shownText = text;
		dialogueBox.transform.position = speaker.transform.position + Vector3.up * heightAboveSpeaker;
		dialogueBox.SetActive(true);
		CancelInvoke("hideDialogueText");
		Invoke("hideDialogueText", Mathf.Max(minimumSeconds, text.Length * secondsPerCharacter));
	}

	private void hideDialogueText() {
		dialogueBox.SetActive(false);
		if(watcher != null && shownText == watchedText) {
			AuthorityVillager finishedWatcher = watcher;
			watcher = null;
			finishedWatcher.finishedSaying();
		}
		shownText = null;
	}

	public void setWatcher(AuthorityVillager villager, string text) {
		watcher = villager;
		watchedText = text;
	}
}
