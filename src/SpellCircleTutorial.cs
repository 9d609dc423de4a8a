using UnityEngine;

/// <summary>
/// The spell circle tutorial; ends once the spell mixing tutorial is solved.
/// </summary>
public class SpellCircleTutorial : MonoBehaviour {

	public static SpellCircleTutorial Instance;

	void Awake() {
		Instance = this;
	}

	public void endTutorial() {
		Debug.Log("spell circle tutorial ended");
		TutorialManager.Instance.removeCurrentlyShownMessage();
		Destroy(this);
	}
}
