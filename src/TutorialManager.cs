/*
 * Shows a tutorial message by switching on one object from messages and remembering it, so that a
 * later message or removeCurrentlyShownMessage (called by the quest and tutorial scripts) can
 * switch it off again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows one tutorial message at a time, found by its object's name in messages.
/// </summary>
public class TutorialManager : MonoBehaviour {

	public static TutorialManager Instance;
	public List<GameObject> messages = new List<GameObject>();

	private GameObject currentlyShownMessage;

	void Awake() {
		Instance = this;
	}

	public void showMessage(string messageName, float delay) {
		StartCoroutine(showMessageAfterDelay(messageName, delay));
	}

	/// <summary>
	/// The old message is hidden only after the wait, so with overlapping calls the last one to
	/// finish stays shown.
	/// </summary>
	private IEnumerator showMessageAfterDelay(string messageName, float delay) {
		yield return new WaitForSeconds(delay);
		removeCurrentlyShownMessage();
		// The first matching name wins; if none matches, the old message is still hidden and
		// nothing is shown.
		for(int i = 0; i < messages.Count; i++) {
			if(messages[i].name == messageName) {
				Debug.Log("showing tutorial message " + messageName);
				messages[i].SetActive(true);
				currentlyShownMessage = messages[i];
				break;
			}
		}
	}

	public void removeCurrentlyShownMessage() {
		if(currentlyShownMessage != null) {
			Debug.Log("removing tutorial message " + currentlyShownMessage.name);
			currentlyShownMessage.SetActive(false);
			currentlyShownMessage = null;
		}
	}
}
